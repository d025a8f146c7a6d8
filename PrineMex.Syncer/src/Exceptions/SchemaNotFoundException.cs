/*
 * Exception type for a missing schema. It derives from SyncException and keeps the serialization
 * constructor, with the obsolete-API warning suppressed around it.
 */
#pragma warning disable SYSLIB0051 // Type or member is obsolete
using System.Runtime.Serialization;

namespace PrineMex.Syncer.Exceptions;

[Serializable]
public class SchemaNotFoundException : SyncException
{
    public SchemaNotFoundException(string message)
        : base(message)
    {
    }

    protected SchemaNotFoundException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

}
#pragma warning restore SYSLIB0051 // Type or member is obsolete
