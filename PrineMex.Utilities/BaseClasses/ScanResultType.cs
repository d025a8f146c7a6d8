namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Which scanner produced a ComputerScanResult.
    /// </summary>
    public enum ScanResultType
    {
        Linux,
        Mac
    }
}
