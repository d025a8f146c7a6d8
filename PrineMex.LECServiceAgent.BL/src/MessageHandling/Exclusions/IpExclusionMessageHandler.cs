/*
 * Handles IP exclusion messages with the base class's upsert and delete flow unchanged. It
 * supplies only the cache item to refresh and a one-to-one copy from the DTO to an IpExclusion
 * entity. So each message adds, updates or removes at most one row.
 */
using PrineMex.LECServiceAgent.Domain;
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

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
  /// <inheritdoc />
  public class IpExclusionMessageHandler
    : DefaultExclusionMessageHandler<IpExclusion, IpExclusionDto>
  {
    /// <inheritdoc />
    public IpExclusionMessageHandler(
      IDbContextFactory dbContextFactory,
      IDateTimeService dateTimeService,
      IIpExclusionRepository ipExclusionRepository,
      ISystemUpdateRepository systemUpdateRepository,
      ICloudConfigurationRepository cloudConfigurationRepository,
      IRoundTripJobExecutorFactory jobExecutorFactory,
      IScanConfig scanConfig,
      ILogging logging)
      : base(
        ipExclusionRepository,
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
    protected override void InvalidateCache(IDbContext context)
    {
      // Every IP exclusion change refreshes the AssetIpExcludes cache item.
      SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetIpExcludes);
    }

    /// <inheritdoc />
    protected override IpExclusion MapToDomainObject(IpExclusionDto dtoObject)
    {
      // The DTO's Id is copied as it stands. On the base update path it already holds the existing
      // row's Id, while on the add path it is whatever the cloud sent.
      var result = new IpExclusion
      {
        Id = dtoObject.Id,
        IpAddress = dtoObject.IpAddress,
        ServerName = dtoObject.ServerName,
        Comment = dtoObject.Comment,
        AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
        CloudId = dtoObject.CloudId
      };

      return result;
    }
  }
}
