// Description:
// Defines the methods for message handling.

namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

using System;
using System.Data;

using Domain;

using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain.LecListener;

/// <summary>
/// Handles one kind of cloud command.
/// </summary>
public interface IMessageHandler
{
    /// <summary>
    /// Commands are routed to the handler whose TypeName equals the command type.
    /// </summary>
    string TypeName { get; }

    /// <summary>
    ///     Process a command with a Type that corresponds to this MessageHandler.TypeName
    /// </summary>
    void HandleMessage(LecCommand command, IDbConnection dbConnection);
    /// <summary>
    /// Writes the acknowledgement to a JSON file under logPath and folderName; messageId is
    /// optional.
    /// </summary>
    void LogAcknowledgementAsJsonFileLocally(string logPath, string folderName, LecAcknowledgement ack, Guid? messageId = null);
}
