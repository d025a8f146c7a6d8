/// <summary>
/// Holds one result value, set once at construction. FormatValue serializes it through
/// OutputSerializer, and Parse maps null JSON to default(T) and deserializes any other input.
/// </summary>
public abstract class ValueHolder<T> : IBuildResult
{
	public T Value { get; private set; }

	protected ValueHolder(T value)
	{
		Value = value;
	}

	public string FormatValue(bool isFormat)
	{
		return OutputSerializer<T>.GetString(Value, isFormat);
	}

	public static T Parse(string json)
	{
		return json == null ? default(T) : SizeFormatter2.FromJson<T>(json);
	}
}
