/*
 * Base class for handlers that apply cloud credential-mapping messages to the local database. Add,
 * update and delete all run through GenericHandle. GenericHandle opens a context on the given
 * connection, gets the entities the DTO describes from the subclass's MapToDomainObject, and runs
 * the action on each one. For each entity it then calls InvalidateCache and records an
 * acknowledgement. Subclasses use FixEmptyCredentialId and DeleteExistingMappings from inside
 * MapToDomainObject. Only the update path asks for the deletion of mappings that are no longer
 * listed.
 */
using PrineMex.BL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

public abstract class ScanningTargetCredentialMessageHandler<T, TDto> : MessageHandler<T, TDto>
    where T : class, IHasCredId, IEntity
    where TDto : class, ICloudDto, IDtoWithId, IHasCredentials
{
    protected readonly IRepositoryBase<T> Repository;
    protected readonly ISystemCredentialRepository SystemCredentialRepository;

    /// <summary>
    /// Returns the entities GenericHandle acts on one by one; an empty list means nothing is done
    /// and no acknowledgement is returned.
    /// </summary>
    protected abstract List<T> MapToDomainObject(TDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false);

    protected abstract void InvalidateCache(IDbContext context);

    protected ScanningTargetCredentialMessageHandler(
        IRepositoryBase<T> repository,
        ISystemCredentialRepository systemCredentialRepository,
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        IScanConfig scanConfig,
        ILogging logging) : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        // Both dependencies are required, so a null argument fails construction with
        // ArgumentNullException.
        Repository = repository ?? throw new ArgumentNullException(nameof(repository));
        SystemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException(nameof(systemCredentialRepository));
    }

    protected override IEnumerable<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
    {
        return GenericHandle(param, dbConnection, OnPremToLecMessageAction.Create, (e, context) =>
        {
            Repository.AddOrUpdateAndSave(e, context);
            UpdateTargetWithCloudId(e, param, context);
        });
    }

    /// <summary>
    /// Same save as HandleAdd, but passes true so MapToDomainObject may first remove stored
    /// mappings whose credentials are absent from the DTO.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
    {
        return GenericHandle(param, dbConnection, OnPremToLecMessageAction.Update, (e, context) =>
        {
            Repository.AddOrUpdateAndSave(e, context);
            UpdateTargetWithCloudId(e, param, context);
        }, updateWithDeleteExistingMappings: true);
    }

    /// <summary>
    /// Delete skips UpdateTargetWithCloudId; only add and update call that hook, after saving.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
    {
        return GenericHandle(param, dbConnection, OnPremToLecMessageAction.Delete, (e, context) => { Repository.RemoveAndSave(e, context); });
    }

    protected virtual void UpdateTargetWithCloudId(T param, TDto dto, IDbContext context)
    {
        // do nothing by default
    }

    protected IEnumerable<LecMessageResult> GenericHandle(
        TDto param,
        IDbConnection dbConnection,
        OnPremToLecMessageAction actionToLog,
        Action<T, IDbContext> actionToPerform,
        bool updateWithDeleteExistingMappings = false)
    {
        // Success acknowledgements already collected stay in the list if a later credential fails,
        // so a partial run returns both kinds.
        var acks = new List<LecMessageResult>();

        try
        {
            using var context = DbContextFactory.Create(dbConnection, 73);
            // Mapping happens inside the try, so exceptions from FixEmptyCredentialId or
            // DeleteExistingMappings become a failed acknowledgement instead of escaping.
            foreach (var credential in MapToDomainObject(param, context, updateWithDeleteExistingMappings))
            {
                actionToPerform(credential, context);
                InvalidateCache(context);
                acks.Add(CreateAcknowledgement(actionToLog, param.CloudId, param.Id.ToString(), true));
            }
        }
        catch (Exception e)
        {
            // Only one failure acknowledgement is added, whichever step threw, and processing
            // stops at that credential.
            acks.Add(CreateAcknowledgement(actionToLog, param.CloudId, param.Id.ToString(), false, e));
        }

        return acks;
    }

    /// <summary>
    /// A credential with CredId 0 is resolved by matching its CredCloudId against system
    /// credentials. If no match is found, the method throws, and GenericHandle reports that as a
    /// failed acknowledgement. Credentials that already have a nonzero CredId are left untouched.
    /// </summary>
    protected void FixEmptyCredentialId(TDto dtoObject, IDbContext context, string credentialName)
    {
        // Fix for old behavior: the 'update' ocurred on multiple credentials, and gave credId=0 for each credential, so now we need to check
        // if at least one credential is found.
        foreach (var c in dtoObject.Credentials.Where(e => e.CredId == 0))
        {
            c.CredId = SystemCredentialRepository.FirstOrDefault(e => e.CloudId == c.CredCloudId, context)?.Id ?? 0;
            if (c.CredId == 0)
            {
                throw new MessageHandlerException($"No matching credential found in the database when performing {credentialName} mapping, Credential Id: {c.CredId}, Credential CloudId: {c.CredCloudId}");
            }
        }
    }

    /// <summary>
    /// Removes stored rows selected by the predicate whose CredId is not in the DTO's list. For
    /// example, stored {1,2,3} with DTO {2,3,4} removes only the row with CredId 1. If the DTO's
    /// list is empty, every matching row is removed.
    /// </summary>
    protected void DeleteExistingMappings(TDto dtoObject, IDbContext context, Expression<Func<T, bool>> equalsPredicate)
    {
        // Loop over the deleted credentials
        foreach (var credential in Repository.FindByAsNoTracking(equalsPredicate, context)
                     .Where(e => dtoObject.Credentials.All(c => c.CredId != e.CredId)))
        {
            // Removal is by Id, because the rows were read without tracking.
            Repository.RemoveBy(e => e.Id == credential.Id, context);
        }
    }
}
