/// <summary>
/// Holds only a bool, with none of the other overrides shown for the other value types.
/// </summary>
internal sealed class BoolValue : DynamicValue
{
	private bool value;

	public BoolValue()
	{
	}
}
