namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

public class LecMessageHandlerFactory : ILecMessageHandlerFactory
{
    private readonly IDictionary<string, IMessageHandler> messageHandlers;

    public LecMessageHandlerFactory(IEnumerable<IMessageHandler> messageHandlers)
    {
        // Handler lookup ignores case. ToDictionary throws if two handlers share a type name,
        // ignoring case.
        this.messageHandlers = messageHandlers.ToDictionary(kv => kv.TypeName, kv => kv, StringComparer.InvariantCultureIgnoreCase);
    }

    public IMessageHandler GetMessageHandler(LecCommand command)
    {
        if (command == null)
        {
            throw new ArgumentNullException(nameof(command));
        }

        // Commands that are not in the expected format are rejected before any handler lookup.
        if (!command.IsCorrectMessageFormat)
        {
            throw new ArgumentException(nameof(command));
        }

        // Handlers are matched on the command's EntityType, checked against each handler's
        // TypeName.
        if (this.messageHandlers.TryGetValue(command.EntityType, out var messageHandler))
        {
            return messageHandler;
        }

        // A command type with no registered handler ends with NotImplementedException, with the
        // type as the message.
        throw new NotImplementedException(command.EntityType);
    }
}
