/*
 * Dispatches an incoming cloud command to the handler the factory picks for it. It runs on a
 * database connection that is either borrowed from the caller or opened here and disposed
 * afterwards. Before handling, the command is written as a JSON file when trace logging is on for
 * the chunk-sync section. When the handler throws, a failure or unknown acknowledgement is built
 * and handed to that handler to be written locally. Errors, including connection failures, are
 * logged as warnings and not rethrown.
 */
using System;
using System.Data;
using System.IO;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IO;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.BL
{
    public partial class LecCommandManager : ILecCommandManager
    {
        #region Fields
        private readonly ILecMessageHandlerFactory _messageHandlerFactory;
        private readonly IDB _db;
        #endregion

        #region Constructor
        public LecCommandManager(ILecMessageHandlerFactory messageHandlerFactory, IDB db)
        {
            _messageHandlerFactory = messageHandlerFactory ?? throw new ArgumentNullException(nameof(messageHandlerFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null command returns without logging anything.
        /// </summary>
        public void HandleMessage(LecCommand commandMessage, string scanningServer, IDbConnection existingDbConnection = null)
        {
            if (commandMessage == null) return;
            Logger.LogSection(LogSection.LecCloudFeature, LogLevel.trace, $"Handle message for ScanningServer: {scanningServer}");

            try
            {
                // Only a connection made here is disposed; the caller's own connection stays open for its further work.
                using (IDbConnection ownDbConnection = existingDbConnection == null ? _db.NewDbConnection(_db.ConnectionString, Constants.ConsumerName,
                    ApplicationExecution.LecModule, "DataAccess.Lec.MessageHandler", "SqlConnection.StatisticsEnabled = true") : null)
                {
                    IDbConnection dbConnection = existingDbConnection ?? ownDbConnection;
                    // Opened for both borrowed and own connections; the borrowed one is not closed
                    // here.
                    _db.OpenConn(dbConnection);

                    // Written before handling, so the file exists even for commands whose handling
                    // later fails.
                    LogMessageAsJsonFileLocally(string.Empty, "SentCommands", commandMessage);

                    IMessageHandler messageHandler = null;

                    try
                    {
                        LogHandlingMessageStart($"Starting to handle {commandMessage.MessageId}", null, LogLevel.trace);

                        // A null handler means no handler matched this command; the command is
                        // then skipped silently and no acknowledgement is written.
                        messageHandler = _messageHandlerFactory.GetMessageHandler(commandMessage);

                        if (messageHandler != null)
                        {
                            messageHandler.HandleMessage(commandMessage, dbConnection);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHandlingMessageStart($"Error in handling {commandMessage.MessageId}", ex, LogLevel.warning);

                        // If the factory itself threw, messageHandler is still null, so the
                        // failure acknowledgement is built but not written anywhere.
                        HandleMessageFailed(messageHandler, commandMessage, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside handler dispatch, such as creating or opening the
                // connection.
                LogHandlingMessageStart("Error in HandleMessage", ex, LogLevel.warning);
            }
        }

        /// <summary>
        /// Log the message as json file
        /// </summary>
        /// <param name="logPath">Local path where the file should be logged</param>
        /// <param name="folderName">If no log path is provided, a folder will be created in this location to log the job</param>
        /// <param name="message"></param>
        public void LogMessageAsJsonFileLocally(string logPath, string folderName, LecCommand message)
        {
            // Check if logging level to file is turned on before going further.
            if (!Logger.ShouldBeLogged(LogSection.LecChunkSyncJob, LogLevel.trace))
            {
                return;
            }

            // Resolves the target folder from logPath, folderName and LocalLogFolderName. An empty
            // or whitespace result means no folder is available, so nothing is written.
            logPath = FolderManager.SafelyCreateFolder(folderName, LocalLogFolderName, logPath);
            if (string.IsNullOrWhiteSpace(logPath))
            {
                return;
            }

            Logger.LogSection(LogSection.LecChunkSyncJob, LogLevel.trace, $"[{Constants.ConsumerName} <--> {Constants.CloudAbbreviation}] Writing message Id: {message.MessageId}. Path:{logPath}.");
            try
            {
                string json = JsonConvert.SerializeObject(message);
                // Writes one file per MessageId, wrapped in square brackets so it holds a JSON
                // array with a single element. A repeated MessageId overwrites the earlier file.
                File.WriteAllText(Path.Combine(logPath, $"{message.MessageId}.json"), $"[{json}]");
            }
            catch (Exception)
            {
                // Serialization or write failures are logged at trace level only and then
                // swallowed, so file logging does not interrupt message handling.
                Logger.LogSection(LogSection.LecChunkSyncJob, LogLevel.trace, $"[{Constants.ConsumerName} <--> {Constants.CloudAbbreviation}] Error at writing message Id: {message.MessageId}. Path:{logPath}.");
            }
        }

        /// <summary>
        /// Handle the error and log the ack that contains the error message
        /// </summary>
        /// <param name="messageHandler"></param>
        /// <param name="commandMessage"></param>
        /// <param name="message"></param>
        private void HandleMessageFailed(IMessageHandler messageHandler, LecCommand commandMessage, 
            string message)
        {
            var messageId = commandMessage.MessageId;
            // Maps the command's action to the outgoing acknowledgement action; None selects the
            // unknown acknowledgement below.
            var assetJournalCuDeleteAction = LecCommandActionConversion.LecActionToAssetJournalCrudAction(commandMessage.Action);

            var acknowledgement = new LecAcknowledgement(commandMessage.TraceId, assetJournalCuDeleteAction, messages: null);
            // For example, an action that maps to None gives an unknown acknowledgement naming the
            // entity type and message id. Any other action gives a fail acknowledgement carrying
            // the exception text.
            acknowledgement.Messages.Add(assetJournalCuDeleteAction.Equals(OnPremToLecMessageAction.None) ? 
                LecMessageResult.CreateUnknownAcknowledgement(commandMessage.EntityType, messageId) :
                LecMessageResult.CreateFailAcknowledgement(assetJournalCuDeleteAction, message));

            // Log Ack
            messageHandler?.LogAcknowledgementAsJsonFileLocally(
                    string.Empty, "SentAcknowledgements", acknowledgement, messageId);           
        }

        /// <summary>
        /// Used for both the start trace and the error warnings; ex may be null.
        /// </summary>
        private static void LogHandlingMessageStart(string message, Exception ex, LogLevel logLevel)
        {
            Logger.LogSection(LogSection.LecCloudFeature, logLevel, ex,
                    $"[{Constants.ConsumerName}] {message}");
        }
        #endregion
    }
}
