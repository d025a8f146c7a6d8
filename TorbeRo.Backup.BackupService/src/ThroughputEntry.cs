/// <summary>
/// Per-path progress: bytes processed plus an estimated overhead, summed with checked arithmetic.
/// </summary>
public class ThroughputEntry
{
    public long processedBytes;
    public long estimatedOverhead;

    public long TotalBytes()
    {
        return checked(processedBytes + estimatedOverhead);
    }
}
