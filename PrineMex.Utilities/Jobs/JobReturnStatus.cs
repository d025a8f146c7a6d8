namespace PrineMex.Utilities.Jobs
{
    public enum JobReturnStatus
    {
        RanSuccessfully = 0,
        COMPLETED,
        Finished,
        ThreadFinished,
        SuccessProcessingShouldContinue,
        DefinitionModified,
        IntervalChanged,
        ChangedIntervalAndRescheduled,
        /// <summary>The timer stops for good.</summary>
        RemoveThisJobAndDoNotRunAgain,
        ConfigRefreshJobRequiresRestart
    }
}
