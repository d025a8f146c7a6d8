// Description:
// Gets instances of concrete MessageHandler implementations.

using PrineMex.LECServiceAgent.Domain.LecListener;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

/// <summary>
/// Finds the handler for a command from its type.
/// </summary>
public interface ILecMessageHandlerFactory
{
    /// <summary>
    /// Returns null when no handler matches, so callers must handle unknown commands.
    /// </summary>
    IMessageHandler? GetMessageHandler(LecCommand command);
}
