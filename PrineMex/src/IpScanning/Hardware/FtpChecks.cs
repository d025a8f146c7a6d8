/*
 * Marks a scanned asset as a camera when its FTP banner contains "camera" in any letter case, and
 * reports whether it did.
 */
using System.Linq;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IpScanning.Hardware
{
    public class FtpChecks
    {
        public FtpChecks()
        {
            
        }

        public static bool CheckCamera(IScanningAsset scanningAsset)
        {
            // A null or empty header returns false and leaves the asset unchanged.
            if (string.IsNullOrEmpty(scanningAsset.FtpHeader) ||
                !scanningAsset.FtpHeader.ToLowerInvariant().Contains("camera")) return false;

            scanningAsset.AssetType = AssetTypes.Camera;
            // An existing model is kept; the FTP header only fills a model that is empty or
            // whitespace.
            if (string.IsNullOrWhiteSpace(scanningAsset.Model))
                scanningAsset.Model = scanningAsset.FtpHeader;

            return true;
        }
    }
}
