using LS.Controllers;
using LS.Enums;

namespace LS
{
    /// <summary>
    /// Whether the installation runs as a preview (the Echo relay pages offer the cloud relay only to a licensed
    /// installation): so it does unless the licence is a valid key of a paid edition. With no licence key it is one.
    /// </summary>
    public static class PreviewTrialChecker
    {
        public static bool IsPreview
        {
            get
            {
                License license = (License)CacheController.GetFromCache(CacheItem.License);
                return license == null || license.Status != LicenseStatus.ValidKey || license.Edition == LicenseType.Unlicensed || license.Edition == LicenseType.Trial;
            }
        }
    }
}
