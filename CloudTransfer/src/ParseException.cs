/*
 * Defines a sealed exception with message and inner-exception constructors; the protected
 * constructor rebuilds it from SerializationInfo for the Serializable type.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

[Serializable]
internal sealed class ParseException : Exception
{
    public ParseException()
    {
    }

    public ParseException(string message) : base(message)
    {
    }

    public ParseException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected ParseException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
