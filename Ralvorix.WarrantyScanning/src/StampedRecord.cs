/// <summary>
/// Passes 13 to RecordBase and holds an optional long stamp, zero unless given.
/// </summary>
internal sealed class StampedRecord : RecordBase
{
    private long stamp;

    public StampedRecord() : base(13)
    {
    }

    public StampedRecord(long stamp) : this()
    {
        this.stamp = stamp;
    }
}
