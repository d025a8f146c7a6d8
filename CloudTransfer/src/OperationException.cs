/*
 * Defines a sealed, serializable exception whose shorter constructors chain into the
 * message-and-inner-exception constructor, which passes both to ResolutionException.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
sealed class OperationException : ResolutionException
{
    public OperationException() : this(ErrorMessages2.jpe(), null)
    {
    }

    public OperationException(string message) : this(message, null)
    {
    }

    public OperationException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// This private constructor lets serialized instances be rebuilt, with the base class restoring
    /// their state.
    /// </summary>
    OperationException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
