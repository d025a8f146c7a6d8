namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum DuplicateCheckResult
    {
        AssetAlreadyScanned = 0,
        UniqueAssetProcessAsNewAssetFoundWithProtectedMerge = 1,
        UniqueAssetProcessAsNewAssetFoundWithMedicalMerge = 2,
        UniqueAssetIgnoreForNowDueToUnreachableSnmp = 3,
        UniqueAssetProcessAsNewAssetFound = 4,
        DuplicateAssetFoundButHasSameIP = 5,
        DuplicateAssetFoundAndDifferentIp = 6
    }
}
