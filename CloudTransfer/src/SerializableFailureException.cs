/*
 * Defines a sealed, serializable exception whose public constructors all chain to the base
 * message-and-inner constructor, supplying a default message when none is given.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializableFailureException : ResolutionException
{
    public SerializableFailureException() : this(ErrorMessages2.InvalidArgument_Message()) { }

    public SerializableFailureException(string message) : this(message, null) { }

    public SerializableFailureException(string message, Exception inner) : base(message, inner) { }

    /// <summary>
    /// Called only during deserialization, which passes the stored data to the base constructor.
    /// </summary>
    private SerializableFailureException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}
