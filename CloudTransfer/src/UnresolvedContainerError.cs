/// <summary>
/// Exception for an unresolved entity container, carrying one diagnostic that ties the formatted
/// message to the container reference.
/// </summary>
internal sealed class UnresolvedContainerError : EntityException, IEntityError
{
    public UnresolvedContainerError(string message, ContainerRef container) : base(message, new Diagnostic[] { new Diagnostic(container, ErrorCodes.BadUnresolvedEntityContainer, MessageFormatter.Format(message)) })
    {
    }
}
