/*
 * Turns incoming warranty-scan messages into rows in the warranty queue table and returns
 * acknowledgements for them. HandleAction routes by scan mode first: Force gathers every asset for
 * the message's server, and MissingData gathers assets whose warranties failed and need a rescan.
 * Both build one new DTO per asset and pass each through HandleAdd. Any other message must name an
 * asset and carry the "Add" action. HandleAdd inserts a row only when the asset is not queued yet,
 * and turns any exception into a failed acknowledgement instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.Warranty;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Warranty;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class SystemWarrantyQueueMessageHandler : CloudMessageHandler<SystemWarrantyQueue, SystemWarrantyQueueDto>
    {
        private readonly ISystemWarrantyQueueRepository _systemWarrantyQueueRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IWarrantyRepository _warrantyRepository;

        public SystemWarrantyQueueMessageHandler(ISystemWarrantyQueueRepository systemWarrantyQueueRepository,
               IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
               IAssetRepository assetRepository, IWarrantyRepository warrantyRepository,
               ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory,
               PrineMex.BL.IScanConfig scanConfig,
               ILogging logging)
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            _systemWarrantyQueueRepository = systemWarrantyQueueRepository ?? throw new ArgumentNullException("systemWarrantyQueueRepository");
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _warrantyRepository = warrantyRepository ?? throw new ArgumentNullException(nameof(warrantyRepository));
        }

        protected override IEnumerable<LecMessageResult> HandleAdd(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection)
        {
            // Built before the context is opened; its TimeStamp is replaced below only when the
            // row is actually inserted.
            var queue = GetQueueItem(systemWarrantyQueueDto);

            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // The duplicate check uses the Id of the asset found through the DTO's
                    // AssetId; any lookup failure lands in the catch below.
                    var asset = GetRelatedObject(systemWarrantyQueueDto, dbContext, _assetRepository, nameof(systemWarrantyQueueDto.AssetId));
                    var isAssetAlreadyInQueue = _systemWarrantyQueueRepository.IsAssetAlreadyInQueue(asset.Id, dbContext);

                    // An asset already in the queue gets no second row but is still acknowledged
                    // as success, so repeated messages for one asset are harmless.
                    if (!isAssetAlreadyInQueue)
                    {
                        // The database clock replaces the DTO's timestamp, so the sender's time is
                        // never stored.
                        queue.TimeStamp = DateTimeService.GetDatabaseDateTime();
                        _systemWarrantyQueueRepository.AddAndSave(queue, dbContext);
                    }

                    return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.ItemsAcknowledge, systemWarrantyQueueDto) };
                }
            }
            catch (Exception ex)
            {
                // Any failure (lookup, duplicate check or save) becomes a single failed
                // acknowledgement carrying the exception, so a fan-out over many assets still
                // yields one result per asset.
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.ItemsAcknowledge, systemWarrantyQueueDto, null, false, ex) };
            }
        }

        protected override IEnumerable<LecMessageResult> HandleAction(SystemWarrantyQueueDto systemWarrantyQueueDto, IDbConnection dbConnection, string action, string operationId)
        {
            var queue = GetQueueItem(systemWarrantyQueueDto);

            // Scan modes are checked before the asset id, so Force and MissingData messages need
            // no asset.
            if (systemWarrantyQueueDto.ScanMode == ScanMode.Force)
            {
                return GetForceScanAcknowledgement(dbConnection, systemWarrantyQueueDto, queue);
            }
            if (systemWarrantyQueueDto.ScanMode == ScanMode.MissingData)
            {
                return GetMissingDataAcknowledgement(dbConnection, systemWarrantyQueueDto, queue);
            }

            // Unlike failures in HandleAdd, this case throws instead of returning a failed
            // acknowledgement.
            if (queue.AssetId == 0)
            {
                throw new ArgumentException("Action message needs an asset");
            }

            // The comparison is case-sensitive; any other action string falls through to
            // UnknownAssetAction.
            if (action == "Add")
            {
                return HandleAdd(systemWarrantyQueueDto, dbConnection);
            }

            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.UnknownAssetAction, systemWarrantyQueueDto, null, false) };
        }

        /// <summary>
        /// Copies only AssetId, CloudId and TimeStamp; ServerName and ScanMode are not carried into
        /// the entity.
        /// </summary>
        private static SystemWarrantyQueue GetQueueItem(SystemWarrantyQueueDto systemWarrantyQueueDto)
        {
            return new SystemWarrantyQueue
            {
                AssetId = systemWarrantyQueueDto.AssetId,
                CloudId = systemWarrantyQueueDto.CloudId,
                TimeStamp = systemWarrantyQueueDto.TimeStamp
            };
        }

        /// <summary>
        /// The context is disposed before the fan-out, because each HandleAdd call opens its own
        /// context on the same connection.
        /// </summary>
        private IEnumerable<LecMessageResult> GetMissingDataAcknowledgement(IDbConnection dbConnection, SystemWarrantyQueueDto systemWarrantyQueueDto, SystemWarrantyQueue queue)
        {
            Dictionary<int, string> assetIdsWithAssetCustomState1;
            using (var dbContext = DbContextFactory.Create(dbConnection))
            {
                var failedAssetWarranties = _warrantyRepository.GetAllFailedAssetWarrantiesToRescan(dbContext);
                // The result maps each asset id to a server name, limited to the failed warranties
                // and the message's server.
                assetIdsWithAssetCustomState1 = _assetRepository.GetAssetIdsWithAssetCustomState1(failedAssetWarranties, systemWarrantyQueueDto.ServerName, dbContext);
            }
            return GetForceScanAcknowledgement(dbConnection, assetIdsWithAssetCustomState1, queue);
        }

        private IEnumerable<LecMessageResult> GetForceScanAcknowledgement(IDbConnection dbConnection, SystemWarrantyQueueDto systemWarrantyQueueDto, SystemWarrantyQueue queue)
        {
            Dictionary<int, string> assetIdsWithAssetCustomState1;
            using (var dbContext = DbContextFactory.Create(dbConnection))
            {
                // Takes every asset for the message's server, with no filter on earlier warranty
                // results.
                assetIdsWithAssetCustomState1 = _assetRepository.GetAllAssetIdsWithAssetCustomState1(systemWarrantyQueueDto.ServerName, dbContext);
            }
            return GetForceScanAcknowledgement(dbConnection, assetIdsWithAssetCustomState1, queue);
        }
        
        /// <summary>
        /// Each dictionary entry becomes a fresh DTO holding only AssetId and ServerName; for
        /// example, {5:"srvA", 9:"srvA"} gives two HandleAdd calls whose acknowledgements are
        /// flattened into one list.
        /// </summary>
        private IEnumerable<LecMessageResult> GetForceScanAcknowledgement(IDbConnection dbConnection, Dictionary<int, string> assetIdsWithAssetCustomState1, SystemWarrantyQueue queue)
        {
            var systemWarrantiesDtos = assetIdsWithAssetCustomState1.Select(kp => new SystemWarrantyQueueDto() { AssetId = kp.Key, ServerName = kp.Value }).ToList();
            // An empty selection still returns one success acknowledgement, using the original
            // message's CloudId and AssetId.
            if (!systemWarrantiesDtos.Any())
            {
                // Warranty scanning without any assets to scan with warranty => CustomState for warranty scanning is not set.
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.ItemsAcknowledge, queue.CloudId, queue.AssetId.ToString(), true, null, "No assets to do warranty scanning for") };
            }
            // ToList runs every HandleAdd call now, while dbConnection is still in use by the
            // caller, rather than deferring them.
            return systemWarrantiesDtos.SelectMany(s => HandleAdd(s, dbConnection)).ToList();
        }
    }
}
