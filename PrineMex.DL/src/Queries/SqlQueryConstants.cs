namespace PrineMex.DL;

/// <summary>
/// SQL that the unified-data repositories run outside EF (tables as the Boot maps name them).
/// </summary>
internal static class SqlQueryConstants
{
    /// <summary>
    /// Deletes at most @LoopLimit BootConfigurationUni rows that no BootConfiguration refers to and
    /// that were created before @OlderThanDate.
    /// </summary>
    public const string RemoveOrphanedBootConfigurationUnis = @"
DELETE TOP (@LoopLimit) FROM dbo.BootConfigurationUni
WHERE CreationDate < @OlderThanDate
  AND NOT EXISTS (SELECT 1 FROM dbo.BootConfiguration bc WHERE bc.BootConfigurationUniId = BootConfigurationUni.ID)";
}

/// <summary>
/// Parameter names of <see cref="SqlQueryConstants"/>.
/// </summary>
internal static class SqlParameterConstants
{
    public const string OlderThanDate = "@OlderThanDate";
    public const string LoopLimit = "@LoopLimit";
}
