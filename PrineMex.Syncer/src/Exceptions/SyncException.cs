/*
 * Base exception for the syncer. The message and message-with-inner constructors pass straight to
 * Exception. A protected serialization constructor supports legacy serialization, and its obsolete
 * warning is suppressed for the whole file.
 */
#pragma warning disable SYSLIB0051 // Type or member is obsolete
using System.Runtime.Serialization;

namespace PrineMex.Syncer.Exceptions;

[Serializable]
public class SyncException : Exception
{
    public SyncException(string message)
        : base(message)
    {
    }

    public SyncException(string message, Exception exception)
        : base(message, exception)
    {
    }

    protected SyncException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
#pragma warning restore SYSLIB0051 // Type or member is obsolete
