/// <summary>
/// Holds one ajh value, null until SetValue is called; GetValue returns it unchanged.
/// </summary>
internal sealed class ValueSlot
{
    private ajh value;
    internal ValueSlot()
    {
    }
    public ajh GetValue() { return value; }
    internal void SetValue(ajh value) { this.value = value; }
}
