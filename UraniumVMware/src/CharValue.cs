/// <summary>
/// Holds only a char, with none of the other overrides shown for the other value types.
/// </summary>
internal sealed class CharValue : DynamicValue
{
	private char value;

	public CharValue()
	{
	}
}
