/*
 * An internal sealed exception type whose constructors just pass a message, an inner exception or
 * serialized data to Exception.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException : Exception
{
	public ProcessingException()
	{
	}

	public ProcessingException(string message)
		: base(message)
	{
	}

	public ProcessingException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Rebuilds an instance from serialized data during deserialization; it can be private because
	/// the class is sealed.
	/// </summary>
	private ProcessingException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
