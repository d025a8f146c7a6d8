namespace PrineMex.Domain.Office365
{
    public static partial class Office365Scripts
    {
        // The mobile-device scan's fallbacks, from the fullest (MobileDevices: every device with its statistics) down:
        // every device without statistics, at most 10000 devices with statistics, at most 10000 without.

        public static string GetMobileDevicesUnlimited => "Get-Mobiledevice -ResultSize 'Unlimited' -WarningAction:silentlycontinue";

        public static string GetMobileDevicesLimitedWithStatistics => MobileDevices.Replace("-ResultSize 'Unlimited'", "-ResultSize 10000");

        public static string GetMobileDevicesLimited => "Get-Mobiledevice -ResultSize 10000 -WarningAction:silentlycontinue";
    }
}
