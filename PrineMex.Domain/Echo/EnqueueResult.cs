namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum EnqueueResult
    {
        QueueFull = 0,
        Success = 1,
        Duplicate = 2
    }
}
