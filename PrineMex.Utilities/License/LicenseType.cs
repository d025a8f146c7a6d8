namespace PrineMex.Utilities.License
{
    /// <summary>
    /// Unlicensed is 0, so an unset type is unlicensed (freeware).
    /// </summary>
    public enum LicenseType
    {
        Unlicensed = 0,
        Trial = 1,
        Standard = 2,
        Professional = 3,
        Premium = 4,
        Consultant = 5,
        Enterprise = 6,
        NetworkSupport = 7,
        Ultimate = 8,
        Corporate = 9,
        AssetsLimited = 10,
        Lite = 11,
        Demo = 12,
        NFR = 13,
        mac = 14,
        partner = 15,
        trialpartner = 16,
        deploypartner = 17,
        distributorpartner = 18,
        subscription = 19,
        managedserviceprovider = 20,
        Web = 21
    }
}
