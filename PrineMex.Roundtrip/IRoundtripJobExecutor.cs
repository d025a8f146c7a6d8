namespace PrineMex.Roundtrip;

/// <summary>
/// Sends round-trip messages (acknowledgements of cloud commands, progress notifications) to the cloud's producer.
/// </summary>
public interface IRoundtripJobExecutor : IDisposable
{
    Task SendRoundtripMessageAsync(RoundtripEntity entity);

    Task SendRoundtripMessageAsync(IEnumerable<RoundtripEntity> entities);
}
