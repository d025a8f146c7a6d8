namespace GarraLia.RemotingSharedLib
{
    /// <summary>
    /// Values the service and its clients agree on.
    /// </summary>
    public static class SharedConstants
    {
        // Id of the task run on demand rather than by a schedule; real tasks are numbered from 1.
        public const long ManualTaskId = 0;
    }
}
