/*
 * Answers cloud messages about one entity type on this agent. A "Sync" action checks that the
 * DTO's EntityType names a defined, non-zero RootEntity. It then runs the resync service against
 * this database's connection string, blocking until the resync ends. Every outcome returns exactly
 * one EntityResyncCompleted acknowledgement: a bad type, a failing resync and any other action
 * each report failure, and a finished resync reports success with a text message.
 */
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Triggers;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    using System;

    using PrineMex.LECServiceAgent.Domain.Dto;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.Syncer.Resync;
    using PrineMex.Utilities.Data;

    [CLSCompliant(false)]
    public class EntityMessageHandler : MessageHandler<EntityResyncDto, EntityResyncDto>
    {
        /// <summary>
        /// Both dependencies are required and checked for null in the constructor; the db is used
        /// only for its connection string, which the resync service receives on each sync.
        /// </summary>
        private readonly IResyncService resyncService;
        private readonly IDB db;

        public EntityMessageHandler(
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig,
            ILogging logging,
            IResyncService resyncService,
            IDB db)
            : base(
                  dbContextFactory,
                  systemUpdateRepository,
                  dateTimeService,
                  cloudConfigurationRepository,
                  jobExecutorFactory,
                  scanConfig,
                  logging)
        {
            this.resyncService = resyncService ?? throw new ArgumentNullException(nameof(resyncService));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>
        /// Only the Sync action does any work. Any other action string, including null, is answered
        /// with a failure acknowledgement that carries no message. The dto may be null here, hence
        /// the null-conditional reads.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleAction(EntityResyncDto entityResyncDto, IDbConnection dbConnection, string action, string operationId)
        {
            if (action == CommonActionNames.Sync)
            {
                return HandleSync(entityResyncDto);
            }

            return new List<LecMessageResult> {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.EntityResyncCompleted,
                    entityResyncDto?.CloudId,
                    entityResyncDto?.OnPremId?.ToString(),
                    false)
            };
        }

        private IEnumerable<LecMessageResult> HandleSync(EntityResyncDto entityResyncDto)
        {
            // A null dto gives a null entityType, which TryParse rejects, so the try block below
            // is reached only with a non-null dto.
            var entityType = entityResyncDto?.EntityType;
            // TryParse alone also accepts numeric strings and comma-separated names. The GetName
            // comparison keeps only exact defined names, ignoring case. For example, "3" parses to
            // value 3, but GetName returns that member's name, not "3", so it is rejected. Value 0
            // is rejected explicitly.
            if (!Enum.TryParse(entityType, ignoreCase: true, out RootEntity rootEntity)
                || rootEntity == 0
                || !string.Equals(Enum.GetName(typeof(RootEntity), rootEntity), entityType, StringComparison.OrdinalIgnoreCase))
            {
                return new List<LecMessageResult> {
                    CreateAcknowledgement(
                        OnPremToLecMessageAction.EntityResyncCompleted,
                        entityResyncDto?.CloudId,
                        entityResyncDto?.OnPremId?.ToString(),
                        false,
                        resultMessage: $"Unknown entity type: {entityType}")
                };
            }

            try
            {
                // The call blocks on the asynchronous resync. GetAwaiter().GetResult() rethrows
                // the task's own exception rather than an AggregateException, so the catch below
                // sees the real failure.
                resyncService.ResyncEntityType(db.ConnectionString, rootEntity).GetAwaiter().GetResult();

                // The success text is passed as the result message, so the cloud
                // receives it as the message even though the result is a success.
                return new List<LecMessageResult> {
                    CreateAcknowledgement(
                        OnPremToLecMessageAction.EntityResyncCompleted,
                        entityResyncDto.CloudId,
                        entityResyncDto.OnPremId?.ToString(),
                        true,
                        resultMessage: $"Resync completed for entity type: {rootEntity}")
                };
            }
            catch (Exception ex)
            {
                // The exception is handed to the acknowledgement so the cloud gets the failure
                // details; no exception escapes this method.
                return new List<LecMessageResult> {
                    CreateAcknowledgement(
                        OnPremToLecMessageAction.EntityResyncCompleted,
                        entityResyncDto.CloudId,
                        entityResyncDto.OnPremId?.ToString(),
                        false,
                        ex)
                };
            }
        }
    }
}
