/*
 * Processes scanned-item-interval messages: add, delete and action messages are only acknowledged,
 * while an update maps the DTO to a domain interval, loads the stored row, merges wait days and
 * scan mode, saves, and refreshes the ScannedItemInterval cache. The interval type comes from
 * CfgCode when it is non-zero, otherwise from parsing the type name. A type of None throws before
 * the try block, so it reaches the caller instead of becoming a failed acknowledgement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;
using LecMessageResult = PrineMex.LECServiceAgent.Domain.LecMessageResult;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    [CLSCompliant(false)]
    public class ScannedItemIntervalMessageHandler : MessageHandler<ScannedItemInterval, ScannedItemIntervalDto>
    {
        private readonly IScannedItemIntervalRepository _scannedItemIntervalRepository;

        public ScannedItemIntervalMessageHandler(
            IScannedItemIntervalRepository scannedItemIntervalRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig,
            ILogging logging)
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            _scannedItemIntervalRepository = scannedItemIntervalRepository ?? throw new ArgumentNullException(nameof(scannedItemIntervalRepository));
        }

        protected override IEnumerable<LecMessageResult> HandleAdd(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Consumed, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString())
            };
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            var scannedItemIntervalDomain = ToDomain(scannedItemIntervalDto);
            // Raised outside the try block, so this error is not converted into an
            // acknowledgement.
            if (scannedItemIntervalDomain.ScannedItemIntervalType == WaitTimeType.None)
            {
                throw new MessageHandlerException("ScannedItemIntervalType is required.");
            }
            try
            {
                using var dbContext = DbContextFactory.Create(dbConnection);
                var scannedItemIntervalFromDb = _scannedItemIntervalRepository.FindById(scannedItemIntervalDomain.Id, dbContext);
                // If a stored row is found, only its WaitDays and Mode are changed; otherwise the
                // newly mapped object is saved.
                _scannedItemIntervalRepository.UpdateAndSave(ToDomain(scannedItemIntervalDomain, scannedItemIntervalDto, scannedItemIntervalFromDb), dbContext);
                UpdateCacheItems(dbContext);
                // On success the acknowledgement carries the type description and numeric code in
                // place of the DTO cloud id and CfgCode used on failure.
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Updated, scannedItemIntervalDomain.ScannedItemIntervalType.GetDescription(), ((int)scannedItemIntervalDomain.ScannedItemIntervalType).ToString(), true, null, $"ScannedItemIntervalType properties updated for {scannedItemIntervalDomain.ScannedItemIntervalType.GetDescription()}") };

            }
            catch (Exception e)
            {
                // Uses null-conditional access, so a null DTO gives null identifiers here rather
                // than a second exception.
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Updated, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString(), false, e) };
            }
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Deleted, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString())
            };
        }

        protected override IEnumerable<LecMessageResult> HandleAction(ScannedItemIntervalDto scannedItemIntervalDto, IDbConnection dbConnection, string action, string operationId)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.ActionExecuted, scannedItemIntervalDto?.CloudId, scannedItemIntervalDto?.CfgCode.ToString())
            };
        }

        private void UpdateCacheItems(IDbContext dbContext)
        {
            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.ScannedItemInterval);
        }

        /// <summary>
        /// Example: CfgCode 4 gives (WaitTimeType)4. CfgCode 0 falls back to a case-insensitive
        /// parse of the type name, which also accepts numeric text. A name that does not parse
        /// gives code 0. WaitDays goes through an explicit int cast.
        /// </summary>
        private static ScannedItemInterval ToDomain(ScannedItemIntervalDto scannedItemIntervalDto)
        {
            return new ScannedItemInterval
            {
                ScannedItemIntervalType = (WaitTimeType)(scannedItemIntervalDto.CfgCode != 0 ? scannedItemIntervalDto.CfgCode : Enum.TryParse<WaitTimeType>(scannedItemIntervalDto.ScannedItemIntervalType, true, out var type) ? (int)type : 0),
                WaitDays = (int)scannedItemIntervalDto.WaitDays
            };
        }

        /// <summary>
        /// The stored row, when present, takes priority over the mapped object. Its current mode is
        /// passed on so that an enabled interval keeps a non-disabled mode it already has.
        /// </summary>
        private static ScannedItemInterval ToDomain(ScannedItemInterval domainSource, ScannedItemIntervalDto dto, ScannedItemInterval result)
        {
            var scannedItemInterval = result ?? domainSource;
            scannedItemInterval.WaitDays = domainSource.WaitDays;
            scannedItemInterval.Mode = ToDomain(dto, result?.Mode);
            return scannedItemInterval;
        }

        /// <summary>
        /// Precedence: an explicit Mode wins, then Enabled false gives Disabled. If the interval is
        /// enabled and has no current mode or a Disabled one, it becomes Normal; any other current
        /// mode is kept.
        /// </summary>
        private static ScanItemMode ToDomain(ScannedItemIntervalDto dto, ScanItemMode? currentMode)
        {
            if (dto.Mode != null)
            {
                return dto.Mode.Value;
            }

            if (!dto.Enabled)
            {
                return ScanItemMode.Disabled;
            }

            if (currentMode == null || currentMode == ScanItemMode.Disabled)
            {
                return ScanItemMode.Normal;
            }
            return currentMode.Value;
        }

    }
}
