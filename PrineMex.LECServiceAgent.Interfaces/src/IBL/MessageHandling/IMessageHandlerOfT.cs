namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

/// <summary>
/// A message handler for the entities of type T (MessageHandler&lt;T, TDto&gt; implements it); handlers are found
/// through IMessageHandler.
/// </summary>
public interface IMessageHandler<T> : IMessageHandler where T : class
{
}
