namespace PrineMex.Utilities
{
    /// <summary>
    /// The deadline given to a single gRPC call to the cloud (the cloud prerequisites job's health check): the call
    /// fails once it has run for CallTimeout.
    /// </summary>
    public static class GrpcDeadlineProvider
    {
        private static readonly TimeSpan CallTimeout = TimeSpan.FromSeconds(30);

        public static DateTime GetDeadline() => DateTime.UtcNow.Add(CallTimeout);
    }
}
