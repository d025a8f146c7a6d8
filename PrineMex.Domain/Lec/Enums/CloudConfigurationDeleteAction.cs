namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum CloudConfigurationDeleteAction
    {
        DoNothing = 0,
        RemoveCloudConfigurationAndRemoveTheCollectedCloudData = 1,
        Delete = 2,
        Keep = 3
    }
}
