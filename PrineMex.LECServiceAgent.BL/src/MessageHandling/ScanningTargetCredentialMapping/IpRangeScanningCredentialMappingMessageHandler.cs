/*
 * Applies messages that add, update or delete the links between an IP range scanning target and
 * system credentials, and answers each message with acknowledgement results. HandleAdd,
 * HandleUpdate and HandleDelete each pick an action code and a per-row operation. HandleMessage
 * then opens a database context, and MapToDomainObjects turns the DTO into one mapping row per
 * credential. The operation runs on each row, followed by a site cache invalidation. Only an
 * update first removes stored mappings whose credential is missing from the message, and any
 * exception is reported as a failed acknowledgement instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class IpRangeScanningCredentialMappingMessageHandler : MessageHandler<IpRangeScanningTargetCredential, ScanningTargetCredentialDto>
    {
        private readonly IIpRangeScanningTargetRepository scanningTargetRepository;
        private readonly IRepositoryBase<IpRangeScanningTargetCredential> credentialRepository;
        private readonly ISystemCredentialRepository systemCredentialRepository;

        public IpRangeScanningCredentialMappingMessageHandler(
            IIpRangeScanningTargetCredentialRepository repository,
            IIpRangeScanningTargetRepository targetRepository,
            ISystemCredentialRepository systemCredentialRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService datetimeService,
            ISystemUpdateRepository systemUpdateRepository,
            ILogging logging,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig) : base(
                dbContextFactory,
                systemUpdateRepository,
                datetimeService,
                cloudConfigurationRepository,
                jobExecutorFactory,
                scanConfig,
                logging)
        {
            // Each dependency is checked for null here, so the handlers use the fields without
            // further checks; the other services go to the base class.
            credentialRepository = repository ?? throw new ArgumentNullException("repository");
            this.systemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException("systemCredentialRepository");
            scanningTargetRepository = targetRepository ?? throw new ArgumentNullException("targetRepository");
        }

        /// <summary>
        /// Adds one row per listed credential and leaves the target's other stored mappings in
        /// place.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleAdd(ScanningTargetCredentialDto param, IDbConnection dbConnection)
        {
            return HandleMessage(
                param,
                dbConnection,
                OnPremToLecMessageAction._101__AddScanningTargetCredential_Of_IPRange_Type,
                delegate (IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
                {
                    AddMapping(credential, dto, context);
                },
                false);
        }

        /// <summary>
        /// Passes true so that the target's mappings for credentials not listed in the message are
        /// removed before the listed ones are added or updated in place.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleUpdate(ScanningTargetCredentialDto param, IDbConnection dbConnection)
        {
            return HandleMessage(
                param,
                dbConnection,
                OnPremToLecMessageAction._102__UpdateScanningTargetCredential_Of_IPRange_Type,
                delegate (IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
                {
                    UpdateMapping(credential, dto, context);
                },
                true);
        }

        /// <summary>
        /// Removes the rows for the listed credentials, using the ids found by the lookup in
        /// MapToDomainObjects.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleDelete(ScanningTargetCredentialDto param, IDbConnection dbConnection)
        {
            return HandleMessage(
                param,
                dbConnection,
                OnPremToLecMessageAction._103__DeleteScanningTargetCredential_Of_IPRange_Type,
                delegate (IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
                {
                    DeleteMapping(credential, dto, context);
                },
                false);
        }

        private void UpdateScanningTargetCloudId(IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
        {
            IpRangeScanningTarget ipRangeScanningTarget = scanningTargetRepository.FindById(credential.ScanningTargetId, context);
            // The cloud id is written only once: a missing target, or one that already has a cloud
            // id, is left as it is, so a later message cannot overwrite the value.
            if (ipRangeScanningTarget == null ||
                !string.IsNullOrWhiteSpace(ipRangeScanningTarget.CloudId))
            {
                return;
            }

            ipRangeScanningTarget.CloudId = dto.ScanningTargetCloudId;
            scanningTargetRepository.UpdateAndSave(ipRangeScanningTarget, context);
        }

        /// <summary>
        /// HandleMessage calls this after every row, so a message with three credentials marks the
        /// agents-with-sites item three times.
        /// </summary>
        private void InvalidateSiteCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AgentsWithSites);
        }

        private IEnumerable<IpRangeScanningTargetCredential> MapToDomainObjects(ScanningTargetCredentialDto dto, IDbContext context, bool updateWithDeleteExistingMappings)
        {
            // A zero target id means the message names the target only by cloud id, so the local
            // id is looked up; it stays 0 when no target has that cloud id.
            if (dto.ScanningTargetId == 0)
            {
                dto.ScanningTargetId = scanningTargetRepository.FindByAsNoTracking((IpRangeScanningTarget m) => m.CloudId == dto.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;
            }

            // Throws before any row is touched, and HandleMessage turns the exception into a
            // single failed acknowledgement.
            if (dto.ScanningTargetId == 0)
            {
                throw new MessageHandlerException($"ScanningTargetId({dto.ScanningTargetId}) or/and ScanningTargetCloudId({dto.ScanningTargetCloudId}) were not valid.");
            }

            // Credentials that already carry a local id are used as given, and the rest are
            // resolved by cloud id. The first one that can't be found stops the whole message. The
            // resolved ids are written back into the DTO, and the steps below compare against
            // them.
            foreach (SystemCredentialMappingDto item in dto.Credentials.Where((SystemCredentialMappingDto x) => x.CredId == 0))
            {
                item.CredId = systemCredentialRepository.FirstOrDefault((SystemCredential m) => m.CloudId == item.CredCloudId, context)?.Id ?? 0;
                if (item.CredId == 0)
                {
                    throw new MessageHandlerException($"SystemCredId({item.CredId}) or/and SystemCredCloudId({item.CloudId}) were not valid.");
                }
            }

            if (updateWithDeleteExistingMappings)
            {
                IList<IpRangeScanningTargetCredential> source = credentialRepository.FindByAsNoTracking((IpRangeScanningTargetCredential m) => m.ScanningTargetId == dto.ScanningTargetId, context);
                // Removes each stored row whose credential appears nowhere in the message. For
                // example, if credentials 1, 2 and 3 are stored and the message lists 2 and 4, the
                // rows for 1 and 3 are removed, then row 2 is updated and row 4 is added. A
                // message with no credentials removes every stored row.
                foreach (IpRangeScanningTargetCredential item2 in source.Where((IpRangeScanningTargetCredential existing) => dto.Credentials.All((SystemCredentialMappingDto x) => x.CredId != existing.CredId)))
                {
                    credentialRepository.RemoveBy((IpRangeScanningTargetCredential m) => m.Id == item2.Id, context);
                }
            }

            List<IpRangeScanningTargetCredential> list = new List<IpRangeScanningTargetCredential>();
            foreach (SystemCredentialMappingDto credential in dto.Credentials)
            {
                // Reuses the id of an existing row for the same credential and target, so an
                // update changes that row in place. When no row exists, the id is left at its
                // default, so each new row gets its own key when it is saved.
                long? id = credentialRepository.FindByAsNoTracking((IpRangeScanningTargetCredential m) => m.CredId == credential.CredId && m.ScanningTargetId == dto.ScanningTargetId, context).FirstOrDefault()?.Id;
                list.Add(new IpRangeScanningTargetCredential
                {
                    CredId = credential.CredId,
                    ScanningTargetId = dto.ScanningTargetId,
                    Priority = credential.Priority,
                    Id = (id ?? default),
                    CloudId = credential.CloudId
                });
            }

            return list;
        }

        /// <summary>
        /// All three handlers share this method: inTransactionFunc is the per-row operation, and
        /// updateWithDeleteExistingMappings goes on to MapToDomainObjects.
        /// </summary>
        private IEnumerable<LecMessageResult> HandleMessage(
            ScanningTargetCredentialDto scanningTargetCredentialDto,
            IDbConnection dbConnection,
            OnPremToLecMessageAction lecMessageAction,
            Action<IpRangeScanningTargetCredential, ScanningTargetCredentialDto, IDbContext> inTransactionFunc,
            bool updateWithDeleteExistingMappings)
        {
            List<LecMessageResult> list = new List<LecMessageResult>();
            try
            {
                using IDbContext dbContext = DbContextFactory.Create(dbConnection, 142, "LECServiceAgent", "IpRangeScanningCredentialMappingMessageHandler");
                // The mapping is complete before the loop starts, so lookup errors come before any
                // per-row operation runs. Each row adds one acknowledgement carrying the message's
                // own cloud id and id, so a message with no credentials returns an empty list.
                foreach (IpRangeScanningTargetCredential item in MapToDomainObjects(scanningTargetCredentialDto, dbContext, updateWithDeleteExistingMappings))
                {
                    inTransactionFunc(item, scanningTargetCredentialDto, dbContext);
                    InvalidateSiteCache(dbContext);
                    list.Add(CreateAcknowledgement(lecMessageAction, scanningTargetCredentialDto.CloudId, scanningTargetCredentialDto.Id.ToString()));
                }

                return list;
            }
            catch (Exception ex)
            {
                // If a later row fails, this failure is added after the success acknowledgements
                // already collected for earlier rows.
                list.Add(CreateAcknowledgement(lecMessageAction, scanningTargetCredentialDto.CloudId, scanningTargetCredentialDto.Id.ToString(), success: false, ex));
                return list;
            }
        }

        /// <summary>
        /// Saves the new row, then gives the target the message's cloud id if it has none yet.
        /// </summary>
        private void AddMapping(IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
        {
            credentialRepository.AddAndSave(credential, context);
            UpdateScanningTargetCloudId(credential, dto, context);
        }

        /// <summary>
        /// The row's id was reused from a stored row when one exists, so the save either updates
        /// that row or inserts a new one.
        /// </summary>
        private void UpdateMapping(IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
        {
            credentialRepository.AddOrUpdateAndSave(credential, context);
            UpdateScanningTargetCloudId(credential, dto, context);
        }

        /// <summary>
        /// Unlike add and update, deletion leaves the target's cloud id as it is.
        /// </summary>
        private void DeleteMapping(IpRangeScanningTargetCredential credential, ScanningTargetCredentialDto dto, IDbContext context)
        {
            credentialRepository.RemoveAndSave(credential, context);
        }
    }
}
