/*
 * Turns domain-to-credential mapping messages into stored DomainCredential rows and answers each
 * message with acknowledgements. Add, update and delete all go through HandleImport. They differ
 * only in the repository call passed as the persist delegate and in whether existing mappings are
 * cleared first. HandleImport opens one database context and has MapToDomainObject resolve
 * credential ids and build the rows. It then persists each row, invalidates the mapping cache and
 * records a success acknowledgement. Any exception, including a missing credential, stops
 * processing and adds one failure acknowledgement after any successes already recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.Enums;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using System.Linq;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.BL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

public class WorkgroupDomainScanningCredentialMappingMessageHandler : MessageHandler<DomainCredential, DomainCredentialDto>
{
    protected readonly IDomainCredentialRepository Repository;
    protected readonly ISystemCredentialRepository SystemCredentialRepository;

    public WorkgroupDomainScanningCredentialMappingMessageHandler(IDomainCredentialRepository repository,
        IDbContextFactory dbContextFactory,
        ISystemCredentialRepository systemCredentialRepository,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
        : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        Repository = repository ?? throw new ArgumentNullException(nameof(repository));
        SystemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException(nameof(systemCredentialRepository));
    }

    protected override IEnumerable<LecMessageResult> HandleAdd(DomainCredentialDto param, IDbConnection dbConnection)
    {
        return HandleImport(param, dbConnection, OnPremToLecMessageAction.ScanningTargetCredentialMappingAdd, (domainCredential, context)
                =>
            {
                Repository.AddAndSave(domainCredential, context);
            },
            false);
    }
    protected override IEnumerable<LecMessageResult> HandleUpdate(DomainCredentialDto param, IDbConnection dbConnection)
    {
        // Update is the only action that passes true, so the domain's mappings without a cloud id
        // are removed before each row is added or updated.
        return HandleImport(param, dbConnection, OnPremToLecMessageAction.ScanningTargetCredentialMappingUpdate, (domainCredential, context)
            => {
                Repository.AddOrUpdateAndSave(domainCredential, context);
            }, true);
    }
    
    protected override IEnumerable<LecMessageResult> HandleDelete(DomainCredentialDto param, IDbConnection dbConnection)
    {
        // Delete still runs the full mapping, so it also fails when a referenced credential cannot
        // be resolved by cloud id.
        return HandleImport(param, dbConnection, OnPremToLecMessageAction.ScanningTargetCredentialMappingDelete, (domainCredential, context)
                =>
            {
                Repository.RemoveAndSave(domainCredential, context);
            },
            false);
    }

    private void InvalidateCache(IDbContext context)
    {
        // Called once per persisted row, so a message with three credentials marks the mapping
        // cache item three times.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.ScanningtargetCredentialsMapping);
    }
    
    private IEnumerable<DomainCredential> MapToDomainObject(DomainCredentialDto dto, IDbContext context, bool removeExisting)
    {
        // Only credentials without a credential id are resolved; a cloud id with
        // no matching stored credential aborts the whole message before anything is removed or
        // saved.
        foreach (var credential in dto.Credentials.Where(x => x.CredId == 0))
        {
            // Example: a credential with CredId 0 whose CredCloudId matches a stored system
            // credential takes that credential's Id; with no match the lookup yields 0 and the
            // throw below follows.
            credential.CredId = SystemCredentialRepository.FirstOrDefault(x => x.CloudId == credential.CredCloudId, context)?.Id ?? 0;
            if (credential.CredId == 0)
            {
                throw new MessageHandlerException($"Missing credential. Credential Id: {credential.CredId}, Cloud Id: {credential.CloudId}.");
            }
        }
        
        if (removeExisting)
        {
            // Only rows for the same domain name whose CloudId is null are removed; rows carrying
            // a cloud id are kept.
            var domainCredentials = Repository.FindByAsNoTracking(x => x.DomainName == dto.DomainName, context)
                .Where(x => x.CloudId == null).ToList();

            foreach (var domainCredential in domainCredentials)
            {
                    Repository.RemoveBy(x => x.Id == domainCredential.Id, context);                
            }
        }

        

        var returnDomainCredential = new List<DomainCredential>();
        foreach (var credential in dto.Credentials)
        {
            returnDomainCredential.Add(new DomainCredential()
            {
                CredId = credential.CredId,
                DomainName = dto.DomainName,
                Id = Repository.FindByAsNoTracking(x => x.CredId == credential.CredId && x.DomainName == dto.DomainName, context).FirstOrDefault()?.Id ?? default,
                Priority = credential.Priority,
                CloudId = credential.CloudId
            });
        }

        return returnDomainCredential;

    }   

    private IEnumerable<LecMessageResult> HandleImport(DomainCredentialDto dto, IDbConnection dbConnection, OnPremToLecMessageAction action, Action<DomainCredential, IDbContext> persist, bool removeExisting)
    {
        var results = new List<LecMessageResult>();
        try
        {
            // One context serves mapping, removal, persistence and cache invalidation for the
            // whole message.
            using (var context = DbContextFactory.Create(dbConnection, 113, string.Empty, string.Empty))
            {
                foreach (var domainCredential in MapToDomainObject(dto, context, removeExisting))
                {
                    persist(domainCredential, context);
                    InvalidateCache(context);
                    // One success acknowledgement per credential; a message with no credentials
                    // returns an empty list.
                    results.Add(CreateAcknowledgement(action, dto.CloudId, dto.Id.ToString(), true, null, null, null, null));
                }
            }
        }
        catch (Exception ex)
        {
            // The failure acknowledgement carries the exception; earlier success acknowledgements
            // stay in the list, so a partly processed message reports both.
            results.Add(CreateAcknowledgement(action, dto.CloudId, dto.Id.ToString(), false, ex, null, null, null));
        }

        return results;
    }
}
