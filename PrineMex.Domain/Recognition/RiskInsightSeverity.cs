namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum RiskInsightSeverity
    {
        High = 0
    }
}
