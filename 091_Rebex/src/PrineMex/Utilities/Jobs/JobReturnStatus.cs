namespace PrineMex.Utilities.Jobs
{
    public enum JobReturnStatus
    {
        RanSuccessfully = 0,
        COMPLETED,
        Finished,
        ThreadFinished,
        SuccessProcessingShouldContinue,
        /// <summary>The job changed its Interval: the timer takes the new one.</summary>
        DefinitionModified,
        IntervalChanged,
        ChangedIntervalAndRescheduled,
        /// <summary>The timer stops for good.</summary>
        RemoveThisJobAndDoNotRunAgain,
        ConfigRefreshJobRequiresRestart
    }
}
