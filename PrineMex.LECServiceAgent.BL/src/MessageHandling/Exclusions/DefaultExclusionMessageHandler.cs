/*
 * Gives exclusion handlers a shared add, update and delete flow; subclasses supply only the
 * DTO-to-entity mapping and the cache item to refresh. An upsert looks for a related row through
 * GetRelatedObject. If there is none, it adds the mapped entity in that same context and returns.
 * Otherwise it copies the found Id onto the DTO and updates in a second context. Delete goes by Id
 * when one is given and by CloudId otherwise. These paths acknowledge with the IpExclusion message
 * actions, and any exception becomes a single failure acknowledgement.
 */
using PrineMex.LECServiceAgent.Domain;
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;

  using Ralvorix.EF.Toolkit;
  using PrineMex.BL;
  using PrineMex.Domain.AssetExclusion;
  using PrineMex.Domain.Lec.Enums;
  using PrineMex.IDL;
  using PrineMex.IDL.Base;
  using PrineMex.IDL.Lec;
  using PrineMex.Logging;
  using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
  using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
  using PrineMex.Utilities;

  /// <summary>
  /// A default class for handling exclusion messages, use this implementation if no special actions
  /// are required per exclusion type.
  /// </summary>
  /// <typeparam name="T">The exclusion type.</typeparam>
  /// <typeparam name="TDto">The exclusion Dto type.</typeparam>
  public abstract class DefaultExclusionMessageHandler<T, TDto>
    : CloudMessageHandler<T, TDto>
    where T : AssetExclusion
    where TDto : AssetExclusionDto
  {
    /// <summary>
    /// <see cref="IRepositoryBase{T}"/>.
    /// </summary>
    protected readonly IRepositoryBase<T> Repository;

    /// <summary>
    /// Maps a Dto to a domain entity.
    /// </summary>
    /// <param name="dtoObject">The Dto from Cloud.</param>
    /// <returns>The mapped domain entity.</returns>
    protected abstract T MapToDomainObject(TDto dtoObject);

    /// <summary>
    /// Invalidate the cache items.
    /// </summary>
    /// <param name="context">The DbContext.</param>
    protected abstract void InvalidateCache(IDbContext context);

    /// <inheritdoc />
    protected DefaultExclusionMessageHandler(
      IRepositoryBase<T> repository,
      IDbContextFactory dbContextFactory,
      ISystemUpdateRepository systemUpdateRepository,
      IDateTimeService dateTimeService,
      ICloudConfigurationRepository cloudConfigurationRepository,
      IRoundTripJobExecutorFactory jobExecutorFactory,
      IScanConfig scanConfig,
      ILogging logging)
      : base(
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
    {
      Repository = repository ?? throw new ArgumentNullException(nameof(repository));
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
    {
      // Add and update both run the same upsert, so an "add" for something that already exists
      // turns into an update.
      return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.IpExclusionItemAdded);
    }

    /// <summary>
    /// Handle an Upsert for the exclusion type.
    /// </summary>
    /// <param name="param">The exclusion Dto data.</param>
    /// <param name="dbConnection">The dbConnection.</param>
    /// <param name="action">
    /// The <see cref="OnPremToLecMessageAction"/>, should be either
    /// <see cref="OnPremToLecMessageAction.IpExclusionItemAdded"/>
    /// or
    /// <see cref="OnPremToLecMessageAction.IpExclusionItemUpdated"/>.
    /// </param>
    /// <returns>List of message results.</returns>
    protected IEnumerable<LecMessageResult> HandleUpsert(TDto param, IDbConnection dbConnection, OnPremToLecMessageAction action)
    {
      // Assigned only on the update path and in the catch block; the add path returns directly
      // from inside the using.
      IEnumerable<LecMessageResult> result;
      try
      {
        using(var context = DbContextFactory.Create(dbConnection))
        {
          var existing = this.GetRelatedObject(param, context, Repository);
          if(existing != null)
          {
            // Copying the found Id before mapping is what makes the update below target the
            // existing row instead of the DTO's own Id.
            param.Id = existing.Id;
          }
          else
          {
            var added = MapToDomainObject(param);
            Repository.AddAndSave(added, context);
            InvalidateCache(context);
            // The acknowledged Id is read from the entity after AddAndSave, so it reports whatever
            // Id the entity holds once saved.
            return new List<LecMessageResult>
            {
              CreateAcknowledgement(action, added.CloudId, added.Id.ToString(), true)
            };
          }
        }
        // Mapping happens only after the Id copy above, so obj carries the existing row's Id.
        var obj = MapToDomainObject(param);
        using(var context = DbContextFactory.Create(dbConnection))
        {
          Repository.UpdateAndSave(obj, context);
          InvalidateCache(context);
          result = new List<LecMessageResult>
          {
            CreateAcknowledgement(action, obj.CloudId, obj.Id.ToString(), true)
          };
        }
      }
      catch (Exception ex)
      {
        // On failure the acknowledgement is built from the DTO itself with a null id.
        result = new List<LecMessageResult>
        {
          CreateAcknowledgement(action, param, null, false, ex)
        };
      }

      return result;
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
    {
      return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.IpExclusionItemUpdated);
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
    {
      try
      {
        using (var context = DbContextFactory.Create(dbConnection))
        {
          int id;
          // A non-zero Id deletes by predicate without loading the entity; an Id of 0 falls back
          // to looking the row up by CloudId.
          if (param.Id != 0)
          {
            Repository.RemoveBy(t => t.Id == param.Id, context);
            id = param.Id;
          }
          else
          {
            // If no row has that CloudId, FirstOrDefault returns null, reading entity.Id throws,
            // and the catch returns a failure acknowledgement.
            var entity = Repository.FirstOrDefault(t => t.CloudId == param.CloudId, context);
            id = entity.Id;
            Repository.RemoveAndSave(entity, context);
          }

          // Reached by either delete branch only when it finished without throwing.
          InvalidateCache(context);
          // The reported id comes from whichever branch ran: the DTO's Id, or the Id of the row
          // found by CloudId.
          return new List<LecMessageResult>
          {
            CreateAcknowledgement(OnPremToLecMessageAction.IpExclusionItemDeleted, param.CloudId, id.ToString(), true)
          };
        }
      }
      catch (Exception ex)
      {
        return new List<LecMessageResult>
        {
          CreateAcknowledgement(OnPremToLecMessageAction.IpExclusionItemDeleted, param, null, false, ex)
        };
      }
    }
  }
}
