/*
 * Turns an incoming LEC command into per-item handler calls and an acknowledgement sent back
 * through a roundtrip job executor. HandleMessage validates the command and lowercases its action.
 * It then either walks a JArray payload item by item or reads a single JObject, and each item goes
 * through an action switch to the overridable HandleAdd, HandleUpdate, HandleDelete or
 * HandleAction. Results gather into one LecAcknowledgement, which may be written to disk as JSON
 * and is then converted to roundtrip entities and sent. An item that throws gets its own failed
 * acknowledgement, logged and sent at once, so the rest of an array batch can go on.
 */
using System.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.IO;
using PrineMex.Roundtrip;
using PrineMex.LECServiceAgent.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    /// <summary>
    /// TDto is the type each payload item is deserialized into, and its CloudId and OnPremId feed
    /// the acknowledgements. T is used here only through its type name, in the cloud-id skip check.
    /// </summary>
    public abstract class MessageHandler<T, TDto> : MessageHandlerBase, IMessageHandler<T> where T : class where TDto : class, ICloudDto
    {
        /// <summary>
        /// Injected once and shared by every call on this handler; the constructor rejects null for
        /// each of them.
        /// </summary>
        protected readonly IDbContextFactory DbContextFactory;
        protected readonly ISystemUpdateRepository SystemUpdateRepository;
        protected readonly IDateTimeService DateTimeService;
        protected readonly IScanConfig ScanConfig;
        protected readonly ICloudConfigurationRepository CloudConfigurationRepository;
        protected readonly IRoundTripJobExecutorFactory JobExecutorFactory;
        protected readonly ILogging Logging;
        /// <summary>
        /// Entity name used for acknowledgements when no explicit entity name is given.
        /// </summary>
        private readonly string _typeName;

        /// <summary>
        /// typeName is optional; when it is omitted, the name is derived from the concrete class
        /// name.
        /// </summary>
        protected MessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging, string typeName = null)
        {
            DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            SystemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            DateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            ScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            CloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            JobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof(jobExecutorFactory));
            Logging = logging ?? throw new ArgumentNullException(nameof(logging));
            // For a subclass named AssetHandler this yields "asset": the name is lowercased first,
            // then every "handler" occurrence is removed.
            _typeName = typeName ?? GetType().Name.ToLowerInvariant().Replace("handler", string.Empty);
        }

        public string TypeName => _typeName;

        /// <summary>
        /// Entry point for one command. It throws on invalid input, returns early when a single
        /// payload lacks a required cloud id, and otherwise sends an acknowledgement.
        /// </summary>
        public void HandleMessage(LecCommand command, IDbConnection dbConnection)
        {
            // Validation runs before the connection check, so a bad command is reported ahead of a
            // missing connection.
            ValidateLecCommand(command);

            if (dbConnection == null)
            {
                throw new ArgumentNullException(nameof(dbConnection));
            }

            // base info
            var action = command.Action?.ToLowerInvariant();
            // The acknowledgement's CRUD action comes from the raw Action text, while the switch
            // below uses the lowercased copy.
            var acknowledgement = new LecAcknowledgement(command.TraceId, command.Action.LecActionToAssetJournalCrudAction());

            // Any payload that is not a JArray is treated as a single object and cast to JObject
            // later, outside any try block. Other token kinds therefore throw out of
            // HandleMessage.
            if (command.Payload is JArray payloadArray)
            {
                //foreach loop to go over Cloud DTO's
                var acklist = HandlePayloadAsArray(command, dbConnection, payloadArray, action);
                // Only results from items that completed are added here; failed items were already
                // acknowledged on their own.
                acknowledgement.Messages.AddRange(acklist);
            }
            else
            {
                // single payload
                var preAck = HandlePayloadTAsDto(command, dbConnection, action);
                // Null means the single payload was rejected for a missing cloud id. Nothing is
                // written to disk and no acknowledgement is sent.
                if (preAck == null)
                {
                    return;
                }

                acknowledgement.Messages.AddRange(preAck);
            }

            // The command's MessageId becomes the JSON file name, so each command has a
            // predictable file.
            LogAcknowledgementAsJsonFileLocally(string.Empty, Constants.LecAcknowledgmentsFolderName, acknowledgement, command.MessageId);
            // Sends even when the message list is empty, for example after a single payload failed
            // and was acknowledged separately.
            FinalizeHandleMessage(acknowledgement);
        }

        /// <summary>
        /// Handles each array element in order and collects their results. An element that throws
        /// is acknowledged as a failure on its own and does not stop the loop.
        /// </summary>
        private IEnumerable<LecMessageResult> HandlePayloadAsArray(LecCommand rawCommand, IDbConnection dbConnection, JArray jArray, string action)
        {
            var result = new List<LecMessageResult>();
            var index = 0;
            // The whole array is deserialized up front, so an element that cannot be converted to
            // TDto fails the entire command before any item is handled.
            foreach (TDto dto in  jArray.ToObject<List<TDto>>())
            {
                // A missing cloud id on any element ends the batch with break. Elements after it
                // are skipped, while results gathered before it are kept.
                if (action != null && string.IsNullOrWhiteSpace(dto.CloudId) && !CommandMatchesCloudIdWhiteListElements(rawCommand, action))
                {
                    LogBase(Constants.PayloadMissingCloudIdMessage + Constants.CloudAbbreviation + Constants.ButPayloadAppearsToBeFromHistory);
                    break;
                }

                // token is needed for logging
                var jToken = jArray[index++];
                try
                {
                    result.AddRange(HandlePayloadTAsDto(dbConnection, dto, action, rawCommand.TraceId));
                }
                catch (Exception exception)
                {

                    LogBase($"{Constants.OnHandlePayloadTAsDtoException}{Constants.CloudAbbreviation}{Constants.Colon}{action}{Constants.LogTraceId}{rawCommand.TraceId}{Constants.LogPayloadJson}{jToken.ToString(Formatting.None)}{Constants.ClosingBracket}", exception);
                    // The failed acknowledgement is built from a clone whose payload holds just
                    // the failing element, leaving rawCommand as it was.
                    var rawCommandClone = rawCommand.Clone();
                    rawCommandClone.Payload = new JArray(jToken);
                    // This sends immediately. If no cloud configuration is available, the
                    // exception thrown there escapes this catch and ends the loop.
                    FillFailedLecAcknowledgment(rawCommandClone, dto, exception.Message);

                    //No exception is thrown (so we keep the agent going)
                }
            }
            return result;
        }

        /// <summary>
        /// Single-object path. It returns null to tell HandleMessage to stop, an empty list after a
        /// handled failure, or the handler's results.
        /// </summary>
        private IEnumerable<LecMessageResult> HandlePayloadTAsDto(LecCommand rawCommand, IDbConnection dbConnection, string action)
        {
            var jObject = (JObject)rawCommand.Payload;
            var dto = jObject.ToObject<TDto>();

            // With a null action the cloud-id check is skipped and the switch falls to
            // HandleAction.
            if (action != null)
            {
                if (string.IsNullOrWhiteSpace(dto?.CloudId) && !CommandMatchesCloudIdWhiteListElements(rawCommand, action))
                {
                    // A proxy gateway DTO is accepted even without a cloud id or whitelist match.
                    if (dto?.GetType()?.Name != Constants.ProxyGatewayDTO)
                    {
                        LogBase(Constants.PayloadMissingCloudIdMessage + Constants.CloudAbbreviation + Constants.ButPayloadAppearsToBeFromHistory);
                        return null;
                    }
                }
            }

            try
            {
                return HandlePayloadTAsDto(dbConnection, dto, action, rawCommand.TraceId);
            }
            catch (Exception exception)
            {
                LogBase($"{Constants.LogHandlePayloadExceptionWithDto}{Constants.CloudAbbreviation}{Constants.LogAction}{action}{Constants.LogTraceId}{rawCommand.TraceId}{Constants.LogPayloadJson}{jObject.ToString(Formatting.None)}{Constants.ClosingBracket}", exception);
                // The failure is acknowledged here on its own, so the empty list returned below
                // adds nothing to the main acknowledgement.
                FillFailedLecAcknowledgment(rawCommand, dto, exception.Message);
            }

            return new List<LecMessageResult>();
        }

        /// <summary>
        /// Routes one DTO by its lowercased action. Several spellings map to each CRUD handler, and
        /// anything unmatched, including null, goes to HandleAction.
        /// </summary>
        private IEnumerable<LecMessageResult> HandlePayloadTAsDto(IDbConnection dbConnection, TDto dto, string action, string traceId)
        {
            switch (action)
            {
                default:
                    return HandleAction(dto, dbConnection, action, traceId);
                case Constants.Add:
                case Constants.LecAdd:
                    return HandleAdd(dto, dbConnection);
                case Constants.Update:
                case Constants.LecUpdate:
                    return HandleUpdate(dto, dbConnection);
                case Constants.Delete:
                case Constants.Remove:
                case Constants.LecDelete:
                case Constants.LecRemove:
                    return HandleDelete(dto, dbConnection);
            }
        }

        /// <summary>
        /// Send the acknowledgement back to the roundtrip message producer
        /// </summary>
        private void FinalizeHandleMessage(LecAcknowledgement acknowledgement)
        {
            // A fresh configuration is built from the cache on every send.
            var cloudConfiguration = GetCurrentCloudConfiguration();
            if (cloudConfiguration == null)
            {
                // Thrown outside the try below, so a missing configuration propagates to the
                // caller instead of being logged and swallowed.
                throw new NoNullAllowedException($"Cloud configuration cannot be null when trying to send acknowledgement to RoundTripMessageProducer");
            }

            //Convert to Roundtrip units
            var roundtripEntities = new List<RoundtripEntity>();
            // Messages without an EntityName are dropped and never reach the producer.
            foreach (var roundtripEntityConverted in acknowledgement.Messages.Where(e => !string.IsNullOrWhiteSpace(e.EntityName)))
            {
                // Null ids and a null trace id become empty strings, and the action enum is sent
                // as its integer value.
                roundtripEntities.Add(new RoundtripEntity(roundtripEntityConverted.EntityName, roundtripEntityConverted.CloudId ?? string.Empty, roundtripEntityConverted.OnPremId ?? string.Empty, roundtripEntityConverted.ResultMessage, (int) roundtripEntityConverted.Action, roundtripEntityConverted.Success, acknowledgement.TraceId ?? string.Empty));
            }

            //Send to RT Producer
            try
            {
                // The executor is disposed after each send, and the async send is waited on
                // synchronously.
                using var roundTripJobExecutor = JobExecutorFactory.Create(cloudConfiguration);
                roundTripJobExecutor.SendRoundtripMessageAsync(roundtripEntities).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                // The innermost exception is logged and the error is not rethrown, so a failed
                // send does not stop message handling.
                var baseException = e.GetBaseException();
                Logging.LogSection(LogSection.MessageHandling, LogLevel.Error, baseException, $"{Constants.LogCatch}{Constants.ConsumerName}{Constants.LogInSectionPrefix}RoundTripProducer{Constants.LogRoundTripSendMessageFailed}{baseException.Message}");
            }
        }

        /// <summary>
        /// IT is used in specific cases (see the whitelist elements), notably when LEC:
        /// 1. sends events happen with missing cloudid that is linked to something in history
        /// 2. sends events of historical linking that only exists in OP
        /// </summary>
        /// <param name="rawCommand"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        private static bool CommandMatchesCloudIdWhiteListElements(LecCommand rawCommand, string action)
        {
            // Returns true, allowing a payload without a cloud id, when the entity type contains
            // the upsert statement name (case-insensitive) or either type name is in
            // AcceptedDtoTypeNamesToSkipCloudId.
            var dtoName = typeof(TDto).Name;
            var handlerName = typeof(T).Name;
            if (rawCommand.EntityType.IndexOf(Constants.UpsertStatementName, StringComparison.InvariantCultureIgnoreCase) < 0 &&
                (!AcceptedDtoTypeNamesToSkipCloudId.Contains(dtoName))
                && (!AcceptedDtoTypeNamesToSkipCloudId.Contains(handlerName)))
            {
                // A proxy gateway handler running its process command is also allowed.
                if (!(handlerName == Constants.ProxyGatewayHandler && action.Equals(Constants.ProxyGatewayProcessCommand)))
                {
                    // Otherwise, only the ESXi disk-data DTO with one of the three ESXi set
                    // actions is allowed. These comparisons are ordinal and run against the
                    // lowercased action.
                    return ((dtoName == Constants.InventoryScanESXiDiskDataDTO) && (action.Equals(Constants.SetInventoryScanESXiDiskData)
                        || action.Equals(Constants.SetInventoryScanESXiNetworkAdapterData)
                        || action.Equals(Constants.SetInventoryScanESXiVMData)));
                }
            }
            // Reached by every path that met one of the earlier allowances.
            return true;
        }

        protected CloudConfiguration GetCurrentCloudConfiguration() => ScanConfig.CloudConfigurationCache.CreateCloudConfigFromCache();

        /// <summary>
        /// Builds, stores and sends a one-item failed acknowledgement for a single DTO, separate
        /// from the command's main acknowledgement.
        /// </summary>
        private void FillFailedLecAcknowledgment(LecCommand rawCommand, TDto dto, string message)
        {
            var crudAction = rawCommand.Action.LecActionToAssetJournalCrudAction();
            // The command's EntityType is used as the entity name here, not TypeName.
            var result = LecMessageResult.CreateFailAcknowledgement(crudAction, dto.CloudId, dto.OnPremId?.ToString(), rawCommand.EntityType, message);
            var acknowledgement = new LecAcknowledgement(rawCommand.TraceId, crudAction, result);
            LogAcknowledgementAsJsonFileLocally(string.Empty, Constants.LecAcknowledgmentsFolderName, acknowledgement, messageId: rawCommand.MessageId);

            FinalizeHandleMessage(acknowledgement);
        }

        /// <summary>
        /// Determine file path, when file path is determined: write ack to file;
        /// </summary>
        /// <param name="logPath">where to write</param>
        /// <param name="folderName">name of sub folder</param>
        /// <param name="ack">content that needs to be written to file.</param>
        /// <param name="messageId">of =command</param>
        public void LogAcknowledgementAsJsonFileLocally(string logPath, string folderName, LecAcknowledgement ack, Guid? messageId = null)
        {
            // File output happens only when debug logging is enabled for the files-and-folders
            // section; otherwise the method does nothing.
            if (!Logging.ShouldBeLogged(LogSection.FilesAndFolders, LogLevel.Debug))
            {
                return;
            }
            // The helper returns the folder to write to and reports its own problems through the
            // trace-level callback.
            logPath = FolderManager.SafelyCreateFolder(folderName, message =>
                Logging.LogSection(LogSection.FilesAndFolders, LogLevel.Trace, $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogConsumerPrefix}{Constants.ActionsAndProcessesLogSection}{folderName}{Constants.LogCatchPrefix}{message}{Constants.LogFileWrittenTo3}"), logPath);

            // An empty path means no folder could be used, so the acknowledgement is not written.
            if (string.IsNullOrEmpty(logPath))
            {
                return;
            }

            // Write ack
            //Convert to JSON

            var filename = messageId?.ToString() ?? DateTimeService.GetServiceDateTime().ToString(Constants.DefaultDateTimeFormatForFileNames);

            // Without a message id, the file name falls back to the service time in the file-name
            // date format.
            Logging.LogSection(LogSection.FilesAndFolders, LogLevel.Debug, $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogFileWrittenTo}{filename}{Constants.LogFileWrittenTo2}{logPath}{Constants.LogFileWrittenTo3}");
            try
            {
                // The serialized acknowledgement is wrapped in the opening and closing constants
                // before writing, and an existing file with the same name is overwritten.
                File.WriteAllText(Path.Combine(logPath, filename + Constants.JsonFileTypeExtension), Constants.OpenJsonFileStructure + JsonConvert.SerializeObject(ack) + Constants.CloseJsonFileStructure);
            }
            catch (Exception e)
            {
                // Write errors are logged only, so disk problems never interrupt acknowledgement
                // sending.
                Logging.LogSection(LogSection.FilesAndFolders, LogLevel.Error, e, $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogFileFailToWrite}{filename}{Constants.LogFileFailToWrite2}{logPath}{Constants.LogFileWrittenTo3}");
            }
        }

        /// <summary>
        /// Base implementation: reports a failed Add, which also logs an error. Subclasses override
        /// it to do real work.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Add, param, success: false) };
        }

        /// <summary>
        /// Base implementation reports a failed Update.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false) };
        }

        /// <summary>
        /// Base implementation reports a failed Delete for every delete or remove spelling.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Delete, param, success: false) };
        }

        /// <summary>
        /// Receives every action not matched by the switch, including a null action.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleAction(TDto param, IDbConnection dbConnection, string action, string operationId)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Action, param, success: false) };
        }

        /// <summary>
        /// Reports failure under the Update action.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleUpgrade(TDto param, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false) };
        }

        /// <summary>
        /// Reports failure under the Update action, like HandleUpgrade.
        /// </summary>
        protected virtual IEnumerable<LecMessageResult> HandleRetry(TDto param, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>() { CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false) };
        }

        /// <summary>
        /// DTO-based overload. A null DTO yields empty id strings, and on failure the caller name
        /// is taken from the class name.
        /// </summary>
        protected LecMessageResult CreateAcknowledgement(OnPremToLecMessageAction onPremToLecMessageAction, TDto dto, string resultMessage = null, bool success = true, Exception exception = null, string entityName = null)
        {
            string callingMethod = null;
            if (!success)
            {
                callingMethod = GetType().Name;
                callingMethod = RemoveHandlerFromString(callingMethod);
            }
            return CreateAcknowledgement(onPremToLecMessageAction, dto?.CloudId ?? string.Empty, dto?.OnPremId?.ToString() ?? string.Empty, success, exception, resultMessage, entityName, callingMethod);
        }

        /// <summary>
        /// Create Acknowledgement object for the status
        /// </summary>
        /// <param name="onPremToLecMessageAction">the cru type</param>
        /// <param name="cloudId">cloud guid.ToString</param>
        /// <param name="onPremId">onprem long.ToString</param>
        /// <param name="success">true means all fine</param>
        /// <param name="exception">exception in case the process went bad</param>
        /// <param name="resultMessage">to tell LEC what happened.</param>
        /// <param name="entityName">to tell LEC what entity this is for.</param>
        /// <param name="callingMethod">leave null if success = true</param>
        /// <returns></returns>
        protected LecMessageResult CreateAcknowledgement(OnPremToLecMessageAction onPremToLecMessageAction, string cloudId, string onPremId, bool success = true, Exception exception = null, string resultMessage = null, string entityName = null, string callingMethod = null)
        {
            // Without an explicit entity name, the handler's TypeName is used.
            entityName ??= TypeName;

            if (success)
            {
                return LecMessageResult.CreateSuccessAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, resultMessage);
            }

            // Fills in the caller name from the class name when the DTO overload did not supply
            // one.
            if (string.IsNullOrEmpty(callingMethod))
            {
                callingMethod = GetType().Name;
                callingMethod = RemoveHandlerFromString(callingMethod);
            }

            // Without an exception, the log uses the result message if it has text, or a generic
            // failure text otherwise. The acknowledgement carries resultMessage as given, which
            // may be null.
            if (exception == null)
            {
                string message = !string.IsNullOrWhiteSpace(resultMessage)
                    ? $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogInSectionPrefix}{callingMethod}{Constants.LogInMethod}{resultMessage}"
                    : $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogInSectionPrefix}{callingMethod}{Constants.LogInMethodFailed}";

                Logging.LogSection(LogSection.MessageHandling, LogLevel.Error, message);

                return LecMessageResult.CreateFailAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, resultMessage);
            }

            // With an exception, the innermost message is both logged and sent back as the result
            // message.
            var exceptionMessage = exception.GetInnermostExceptionMessage();
            Logging.LogSection(LogSection.MessageHandling, LogLevel.Error, $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogInSectionPrefix}{callingMethod}{Constants.LogWithIdSuffix}{onPremId}{Constants.LogCatchInSectionSuffix}{exceptionMessage}");

            return LecMessageResult.CreateFailAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, exceptionMessage);
        }

        /// <summary>
        /// Drops the last 14 characters of the input. An input shorter than 14 characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string RemoveHandlerFromString(string input)
        {
            var result = input.Remove(input.Length - 14);
            return result;
        }

        /// <summary>
        /// Logs to the message-handling section with the consumer prefix, at Error level unless
        /// another level is given.
        /// </summary>
        private void LogBase(string message, Exception exception = null, LogLevel level = LogLevel.Error)
        {
            Logging.LogSection(
                LogSection.MessageHandling,
                level,
                exception,
                $"{Constants.TerminalPrefix}{Constants.ConsumerName}{Constants.LogIn}{message}"

                );
        }

        /// <summary>
        /// Used in the <see cref="HandleMessage"/> method to validate if the payload and metadata is good enough to send it to the DB.
        /// </summary>
        /// <param name="command"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException">Your command does not follow the correct format</exception>
        private static void ValidateLecCommand(LecCommand command)
        {
            // Checks run in a fixed order, so the first failing rule decides which exception the
            // caller sees.
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            if (command.Payload == null)
            {
                throw new InvalidOperationException("Payload is null");
            }

            if (!command.IsCorrectMessageFormat)
            {
                throw new ArgumentException("Your command does not follow the correct format. Please follow this document: https://docs.example/lec-command-format");
            }

            // An empty Guid counts as missing, because MessageId is later used as the
            // acknowledgement file name.
            if (command.MessageId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(command.MessageId), "MessageId cannot be null in LecCommand");
            }

            // TraceId must have text, because every acknowledgement and roundtrip entity carries
            // it.
            if (string.IsNullOrWhiteSpace(command.TraceId))
            {
                throw new ArgumentNullException(nameof(command.TraceId), "TraceId cannot be null nor empty in LecCommand");
            }
        }

        /// <summary>
        /// Like CreateAcknowledgement, but it appends to the given list. entityName is not replaced
        /// with TypeName when null, and the log text uses the handler name with its last 14
        /// characters removed.
        /// </summary>
        internal void AddAcknowledgement(OnPremToLecMessageAction onPremToLecMessageAction, string cloudId, string onPremId, List<LecMessageResult> results, string entityName, bool success = true, Exception exception = null, string resultMessage = null)
        {
            if (success)
            {
                results.Add(LecMessageResult.CreateSuccessAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, resultMessage));
                return;
            }

            var handlerName = GetType().Name;

            if (exception == null)
            {
                string message = !string.IsNullOrWhiteSpace(resultMessage)
                    ? Constants.LogConsumerInSectionPrefix + RemoveHandlerFromString(handlerName) + Constants.LogInMethod + resultMessage
                    : $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogInSectionPrefix}{RemoveHandlerFromString(handlerName)}{Constants.LogInMethodFailed}";

                Logging.LogSection(LogSection.MessageHandling, LogLevel.Error, message);

                results.Add(LecMessageResult.CreateFailAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, resultMessage));
                return;
            }

            var exceptionMessage = exception.GetInnermostExceptionMessage();
            // The exception's innermost message is logged with the on-prem id and becomes the
            // failed result's message.
            Logging.LogSection(LogSection.MessageHandling, LogLevel.Error, $"{Constants.LogTerminalPrefix}{Constants.ConsumerName}{Constants.LogInSectionPrefix}{RemoveHandlerFromString(handlerName)}{Constants.LogWithIdSuffix}{onPremId}{Constants.LogInMethod}{exceptionMessage}");

            results.Add(LecMessageResult.CreateFailAcknowledgement(onPremToLecMessageAction, cloudId, onPremId, entityName, exceptionMessage));
        }
    }
}
