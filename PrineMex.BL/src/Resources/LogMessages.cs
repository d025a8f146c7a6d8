namespace PrineMex.BL.Resources
{
    /// <summary>
    /// The BL's log-message resources: each text is a placeholder that keeps its format argument.
    /// </summary>
    internal static class LogMessages
    {
        internal static string JobWasSkipped => "[" + nameof(JobWasSkipped) + " {0}]";
    }
}
