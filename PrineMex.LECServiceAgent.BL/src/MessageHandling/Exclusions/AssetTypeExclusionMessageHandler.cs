/*
 * Stores asset-type exclusions that the cloud sends as one DTO with a list of server names,
 * expanding them into one AssetTypeExclude row per server. Add and update share an upsert. It
 * first decides once, in a short-lived context, whether a related row exists and copies that row's
 * Id onto the DTO. It then writes each server's entity in its own context, refreshes the
 * AssetTypeExcludes cache item and acknowledges each server separately. Delete removes by Id and
 * acknowledges once. All three overrides report the AssetType message actions instead of the base
 * class's Ip ones.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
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
  using PrineMex.Domain.Enums;
  using PrineMex.Domain.Lec.Enums;
  using PrineMex.IDL;
  using PrineMex.IDL.AssetExclusion;
  using PrineMex.IDL.Lec;
  using PrineMex.Logging;
  using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
  using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
  using PrineMex.Utilities;

  /// <inheritdoc />
  public class AssetTypeExclusionMessageHandler
    : DefaultExclusionMessageHandler<AssetTypeExclude, AssetTypeExclusionDto>
  {
    /// <inheritdoc />
    public AssetTypeExclusionMessageHandler(
      IDbContextFactory dbContextFactory,
      IDateTimeService dateTimeService,
      IAssetTypeExcludeRepository assetTypeExclusionRepository,
      ISystemUpdateRepository systemUpdateRepository,
      ICloudConfigurationRepository cloudConfigurationRepository,
      IRoundTripJobExecutorFactory jobExecutorFactory,
      IScanConfig scanConfig,
      ILogging logging)
      : base(
        assetTypeExclusionRepository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
    {
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleAdd(
      AssetTypeExclusionDto assetTypeExclusion,
      IDbConnection dbConnection)
    {
      // Add and update differ only in the action they acknowledge; the add-or-update choice is
      // made inside HandleUpsert from what is found in the database.
      return HandleUpsert(
        assetTypeExclusion,
        OnPremToLecMessageAction.AssetTypeExclusionItemAdded,
        dbConnection);
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleUpdate(
      AssetTypeExclusionDto assetTypeExclusion,
      IDbConnection dbConnection)
    {
      return HandleUpsert(
        assetTypeExclusion,
        OnPremToLecMessageAction.AssetTypeExclusionItemUpdated,
        dbConnection);
    }

    /// <summary>
    /// Handle an upsert for a list of servers.
    /// </summary>
    /// <param name="assetTypeExclusion">List of server names.</param>
    /// <param name="messageAction">
    /// Either
    /// <see cref="OnPremToLecMessageAction.AssetTypeExclusionItemAdded"/>
    /// or
    /// <see cref="OnPremToLecMessageAction.AssetTypeExclusionItemUpdated"/>.
    /// </param>
    /// <param name="dbConnection">The dbConnection context.</param>
    /// <returns>Message results.</returns>
    protected IEnumerable<LecMessageResult> HandleUpsert(
      AssetTypeExclusionDto assetTypeExclusion,
      OnPremToLecMessageAction messageAction,
      IDbConnection dbConnection)
    {
      // Starts true and turns false only when no related row is found. The decision is made once
      // for the whole DTO, so every server entry later takes the same add or update branch.
      var exists = true;
      // This lookup context is disposed before any write, so each write runs in a fresh context of
      // its own.
      using(var context = DbContextFactory.Create(dbConnection))
      {
        var assetTypeExclude = this.GetRelatedObject(assetTypeExclusion, context, Repository);
        if (assetTypeExclude != null)
        {
          // The Id must be set on the DTO before the entities are built, because
          // EnumerateAssetTypeExclusions copies dtoObject.Id into every entity it creates.
          assetTypeExclusion.Id = assetTypeExclude.Id;
        }
        else
        {
          exists = false;
        }
      }
      // The lambda captures exists and is run once per server entry by the private overload.
      return HandleUpsert(
        assetTypeExclusion,
        dbConnection,
        messageAction,
        (o, context) =>
        {
          if (exists)
          {
            Repository.UpdateAndSave(o, context);
          }
          else
          {
            Repository.AddAndSave(o, context);
          }
        });
    }

    /// <inheritdoc />
    protected override IEnumerable<LecMessageResult> HandleDelete(
      AssetTypeExclusionDto assetTypeExclusion,
      IDbConnection dbConnection)
    {
      var result = new List<LecMessageResult>();
      try
      {
        using (
          var context = DbContextFactory.Create(dbConnection))
        {
          // The predicate matches on Id alone; the DTO's ServerNames and CloudId play no part in
          // choosing what is removed.
          Repository.RemoveBy(ao => ao.Id == assetTypeExclusion.Id, context);
          // The cache item is refreshed only after the removal call returns without throwing.
          InvalidateCache(context);
          result.Add(
            CreateAcknowledgement(
              OnPremToLecMessageAction.AssetTypeExclusionItemDeleted,
              assetTypeExclusion.CloudId,
              assetTypeExclusion.Id.ToString(),
              true));
        }
      }
      catch (Exception ex)
      {
        // A failing removal or cache refresh still yields one acknowledgement, now marked as
        // failed and carrying the exception.
        result.Add(CreateAcknowledgement(
          OnPremToLecMessageAction.AssetTypeExclusionItemDeleted,
          assetTypeExclusion.CloudId,
          assetTypeExclusion.Id.ToString(),
          false,
          ex));
      }

      return result;
    }

    /// <inheritdoc />
    protected override void InvalidateCache(IDbContext context)
    {
      // All asset-type exclusion changes refresh the same AssetTypeExcludes cache item.
      SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetTypeExcludes);
    }

    /// <inheritdoc />
    protected override AssetTypeExclude MapToDomainObject(AssetTypeExclusionDto dtoObject)
    {
      // Returns only the first server's entity, or null when ServerNames is null or empty.
      return EnumerateAssetTypeExclusions(dtoObject).FirstOrDefault();
    }

    /// <summary>
    /// Parses a
    /// <see cref="AssetTypeExclusionDto"/>
    /// into a list of
    /// <see cref="AssetTypeExclude"/>.
    /// </summary>
    /// <param name="dtoObject">
    /// The
    /// <see cref="AssetTypeExclusionDto"/>
    /// to parse.
    /// </param>
    /// <returns>
    /// The
    /// <see cref="AssetTypeExclusionDto"/>
    /// as a list of
    /// <see cref="AssetTypeExclude"/>.
    /// </returns>
    private static IEnumerable<AssetTypeExclude> EnumerateAssetTypeExclusions(
      AssetTypeExclusionDto dtoObject)
    {
      // ToList builds the entities at once, so the DTO's Id at the moment of the call is copied
      // into each of them. For example, ServerNames ["a","b"] with Id 7 gives two entities with Id
      // 7 that differ only in ServerName. Null ServerNames gives an empty list.
      return dtoObject.ServerNames?.Select(name => new AssetTypeExclude { Id = dtoObject.Id, CloudId = dtoObject.CloudId, AssetTypeId = dtoObject.AssetTypeId, Comment = dtoObject.Comment, AssetExclusionReasonId = dtoObject.AssetExclusionReasonId, ServerName = name }).ToList()
             ?? new List<AssetTypeExclude>();
    }

    /// <summary>
    /// Runs the given upsert action for every server of the exclusion, each in its own context.
    /// </summary>
    /// <param name="assetTypeExclusion">List of server names.</param>
    /// <param name="dbConnection">The dbConnection context.</param>
    /// <param name="messageAction">The action to acknowledge.</param>
    /// <param name="upsertAction">The action that stores a single exclusion.</param>
    /// <returns>Message results, one per server.</returns>
    private IEnumerable<LecMessageResult> HandleUpsert(
      AssetTypeExclusionDto assetTypeExclusion,
      IDbConnection dbConnection,
      OnPremToLecMessageAction messageAction,
      Action<AssetTypeExclude, IDbContext> upsertAction)
    {
      var result = new List<LecMessageResult>();
      // Entries are independent: one server's failure is recorded and the loop moves on to the
      // rest.
      foreach (var assetTypeExclude in EnumerateAssetTypeExclusions(assetTypeExclusion))
      {
        try
        {
          // A separate context per entry keeps a failed write from leaving pending changes in the
          // next entry's context.
          using (var context = DbContextFactory.Create(dbConnection))
          {
            upsertAction(assetTypeExclude, context);
            // The cache is refreshed after each successful entry, so a DTO with N servers triggers
            // N refreshes.
            InvalidateCache(context);
          }

          // CloudId and Id come from the entity, which starts with the DTO values, so they hold
          // whatever the repository call has set on it.
          result.Add(CreateAcknowledgement(
            messageAction,
            assetTypeExclude.CloudId,
            assetTypeExclude.Id.ToString(),
            true));
        }
        catch (Exception ex)
        {
          result.Add(CreateAcknowledgement(
            messageAction,
            assetTypeExclude.CloudId,
            assetTypeExclude.Id.ToString(),
            false,
            ex));
        }
      }

      // Empty when the DTO has no server names, so nothing is acknowledged in that case.
      return result;
    }
  }
}
