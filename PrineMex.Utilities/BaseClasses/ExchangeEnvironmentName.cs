namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum ExchangeEnvironmentName
    {
        Default = 0,
        Office365 = 1
    }
}
