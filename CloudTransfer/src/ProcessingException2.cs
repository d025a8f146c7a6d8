using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException2 : Exception
{
	public ProcessingException2()
	{
	}

	public ProcessingException2(string message)
		: base(message)
	{
	}

	public ProcessingException2(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// The serializer calls this through reflection when deserializing; without it, deserialization
	/// fails.
	/// </summary>
	private ProcessingException2(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
