/// <summary>
/// Holds a private code byte, index and type descriptor.
/// </summary>
internal sealed class ValueRecord
{
	private byte code;

	private int index;

	private TypeDescriptor descriptor;
}
