/*
 * Runs a fixed chain of hardware detection rules against one scanned asset and stops at the first
 * rule that returns true. The FTP camera check is the last fallback, and its result is ignored.
 * Certificate issuers and subjects are flattened once from all HTTP data and shared by the rules
 * that need them.
 */
using System.Linq;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;

namespace PrineMex.IpScanning.Hardware
{
    public static class Hardware
    {
        public static void CheckSpecialHardware(IScanningAsset myScanningAsset, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            var httpsCertificateIssuers = myScanningAsset.HttpData.SelectMany(e => e.HttpsCertificateIssuers).ToList();
            var httpsCertificateSubjects = myScanningAsset.HttpData.SelectMany(e => e.HttpsCertificateSubjects).ToList();

            // Order matters: an asset matched by an earlier rule never reaches later ones, so
            // moving a check changes which classification wins.
            if (AssetScanGate.CheckSonos(myScanningAsset)) return;

            if (ScanConfigRules.CheckSmartTv(myScanningAsset, scanConfig, dateTimeService, httpsCertificateIssuers, httpsCertificateSubjects)) return;

            if (Ups.CheckUps(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckUniFi(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckUniFiControllerName(myScanningAsset, httpsCertificateSubjects)) return;

            if (HardwareDetectionRules.CheckSynologyWorkStationName(myScanningAsset, httpsCertificateIssuers)) return;

            if (HardwareDetectionRules.CheckIotas(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckIotasByCertificate(myScanningAsset, httpsCertificateIssuers)) return;

            if (HardwareDetectionRules.CheckWiFiByHeader(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckSynology(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckClearOne(myScanningAsset, httpsCertificateIssuers)) return;

            if (HardwareDetectionRules.CheckClearOneByHeader(myScanningAsset)) return;

            if (HardwareDetectionRules.CheckAngryBirds(myScanningAsset, httpsCertificateIssuers)) return;

            if (HardwareDetectionRules.CheckWls(myScanningAsset, httpsCertificateIssuers)) return;

            // This runs only when every rule above returned false, and its return value is
            // discarded.
            FtpChecks.CheckCamera(myScanningAsset);
        }
    }
}
