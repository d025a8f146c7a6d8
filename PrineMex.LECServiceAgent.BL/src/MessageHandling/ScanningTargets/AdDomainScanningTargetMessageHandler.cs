/*
 * Applies add and update messages for AD domain scanning targets to the local database, treating
 * both as the same upsert. HandleAdd and HandleUpdate both pass into HandleUpsert, which opens one
 * context on the given connection and uses the base class to look up a matching stored target. If
 * none matches, a freshly mapped target is inserted; otherwise the DTO's fields are copied onto
 * the stored one and the domain's OU and site rows are replaced with those in the message. Each
 * successful write ends by invalidating the AD-domain cache item, and any exception is returned as
 * a failed acknowledgement instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public class AdDomainScanningTargetMessageHandler :
    ScanningTargetMessageHandler<AdDomainScanningTarget, AdDomainScanningTargetDto>
{
    /// <summary>
    /// Holds the OU rows linked to a domain by AdDomainId; HandleUpsert uses it only on the update
    /// path, where the rows are deleted and re-added.
    /// </summary>
    private readonly IAdDomainOuRepository _adDomainOuRepository;
    /// <summary>
    /// Holds the site rows linked to a domain by AdDomainId, handled the same way as the OU rows.
    /// </summary>
    private readonly IAdDomainSiteRepository _adDomainSiteRepository;

    public AdDomainScanningTargetMessageHandler(IAdDomainScanningTargetRepository repository,
        IAdDomainOuRepository adDomainOuRepository, IAdDomainSiteRepository adDomainSiteRepository,
        IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
        : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository,
            jobExecutorFactory, scanConfig, logging)
    {
        // A null repository is rejected here at construction. Otherwise it would only fail inside
        // HandleUpsert's catch and surface as a failed acknowledgement.
        _adDomainOuRepository = adDomainOuRepository ??
                                throw new ArgumentNullException(nameof(adDomainOuRepository));
        _adDomainSiteRepository = adDomainSiteRepository ??
                                  throw new ArgumentNullException(nameof(adDomainSiteRepository));
    }

    protected IEnumerable<LecMessageResult> HandleUpsert(AdDomainScanningTargetDto param, IDbConnection dbConnection,
        OnPremToLecMessageAction action)
    {
        try
        {
            // The context is disposed when the try block exits, including on the early return
            // after an insert, and before the catch builds a failure acknowledgement.
            using var context = DbContextFactory.Create(dbConnection);
            // A null result means no stored target matches this message. In that case the message
            // is inserted even when it arrived as an update.
            var relatedDomainScanningTarget =
                GetRelatedObject<AdDomainScanningTarget>(param, context, Repository, string.Empty);
            if (relatedDomainScanningTarget == null)
            {
                // For this type the conversion returns the DTO unchanged, so param is the same
                // object afterwards.
                param = ConvertUtcToDatabaseTime(param);
                var newScanningTarget = MapToDomainObject(param);
                // New targets receive their OUs and sites through OusAsObject and SitesAsObject in
                // MapToDomainObject. This branch therefore never calls the OU or site
                // repositories.
                Repository.AddAndSave(newScanningTarget, context);
                InvalidateCache(context);
                return
                [
                    CreateAcknowledgement(action, param)
                ];
            }

            param = ConvertUtcToDatabaseTime(param);
            // Only scalar fields are copied, so the interval and rescan values set when the target
            // was created stay as stored.
            MapToExistingAdDomainObject(param, relatedDomainScanningTarget);
            Repository.UpdateAndSave(relatedDomainScanningTarget, context);
            // Every incoming OU and site is pointed at the matched target's Id, so any AdDomainId
            // the message carried is overwritten before saving.
            if (param.Ous != null && param.Ous.Any())
            {
                foreach (var ou in param.Ous)
                {
                    ou.AdDomainId = relatedDomainScanningTarget.Id;
                }
            }

            if (param.Sites != null && param.Sites.Any())
            {
                foreach (var ou in param.Sites)
                {
                    ou.AdDomainId = relatedDomainScanningTarget.Id;
                }
            }


            // All existing OU and site rows of the domain are deleted before the message's lists
            // are added, so the message replaces them entirely. A null or empty list leaves the
            // domain with none.
            _adDomainOuRepository.RemoveBy(ou => ou.AdDomainId == relatedDomainScanningTarget.Id, context);
            _adDomainSiteRepository.RemoveBy(ou => ou.AdDomainId == relatedDomainScanningTarget.Id, context);
            param.Ous?.ForEach(ou => _adDomainOuRepository.AddAndSave(ou, context));
            param.Sites?.ForEach(adDomainSite => _adDomainSiteRepository.AddAndSave(adDomainSite, context));
            // The cache item is flagged only after the target, OUs and sites have all been
            // written.
            InvalidateCache(context);
        }
        catch (Exception ex)
        {
            // A failure at any step, including one midway through the OU and site replacement,
            // yields this single unsuccessful acknowledgement carrying the exception.
            return
            [
                CreateAcknowledgement(action, param, success: false, exception: ex)
            ];
        }

        return
        [
            CreateAcknowledgement(action, param)
        ];
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AdDomainScanningTargetDto param,
        IDbConnection dbConnection)
    {
        // Add and update share HandleUpsert; only the action echoed back in the acknowledgement
        // differs.
        return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.UPDATE_AD_DOMAIN_TARGET);
    }

    protected override IEnumerable<LecMessageResult> HandleAdd(AdDomainScanningTargetDto param,
        IDbConnection dbConnection)
    {
        return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.ADD_AD_DOMAIN_TARGET);
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Flags the Lec_ADDomain system-update item through the caller's context.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Lec_ADDomain);
    }

    protected void MapToExistingAdDomainObject(AdDomainScanningTargetDto dtoObject, AdDomainScanningTarget dbObject)
    {
        dbObject.CloudId = dtoObject.CloudId;
        dbObject.Description = dtoObject.Description;
        dbObject.Domainname = dtoObject.Domainname;
        dbObject.Enabled = dtoObject.Enabled;
        dbObject.ErrorText = dtoObject.ErrorText;
        // A zero ScanningTargetId keeps the stored Id, while any non-zero value overwrites it.
        if (dtoObject.ScanningTargetId != 0)
        {
            dbObject.Id = dtoObject.ScanningTargetId;
        }

        dbObject.LastScanned = dtoObject.LastScanned;
        dbObject.Netbiosname = dtoObject.Netbiosname;
        dbObject.ServerName = dtoObject.ServerName;
        dbObject.ScanNow = dtoObject.ScanNow;
    }

    protected override AdDomainScanningTarget MapToDomainObject(AdDomainScanningTargetDto dtoObject)
    {
        // New targets get fixed defaults: IntervalInSeconds 900 is 15 minutes, and the rescan
        // bounds of 72000 and 172800 seconds are 20 and 48 hours. Unlike the other handlers, Id is
        // copied here even when ScanningTargetId is zero.
        var newDbObject = new AdDomainScanningTarget
        {
            CloudId = dtoObject.CloudId,
            Description = dtoObject.Description,
            Domainname = dtoObject.Domainname,
            Enabled = dtoObject.Enabled,
            ErrorText = dtoObject.ErrorText,
            Id = dtoObject.ScanningTargetId,
            LastScanned = dtoObject.LastScanned,
            Netbiosname = dtoObject.Netbiosname,
            OusAsObject = dtoObject.Ous,
            SitesAsObject = dtoObject.Sites,
            ServerName = dtoObject.ServerName,
            ScanNow = dtoObject.ScanNow,
            IntervalInSeconds = 900,
            MinRescanTimeInSeconds = 72000,
            MaxRescanTimeInSeconds = 172800
        };

        return newDbObject;
    }

    protected override AdDomainScanningTargetDto ConvertUtcToDatabaseTime(AdDomainScanningTargetDto target)
    {
        // database time currently (april 2025) has no impact on ad scanning target
        return target;
    }
}
