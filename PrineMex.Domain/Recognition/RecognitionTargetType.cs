namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum RecognitionTargetType
    {
        Asset = 0,
        Device = 1,
        Live = 2
    }
}
