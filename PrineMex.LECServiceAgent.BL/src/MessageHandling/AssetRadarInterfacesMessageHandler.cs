/*
 * Writes an asset-radar enablement flag from an incoming interface DTO onto the matching stored
 * initial network interface, then returns an acknowledgement. The base MessageHandler calls
 * HandleUpdate with an open connection. The handler opens its own context on that connection,
 * finds the record, sets the flag and saves it. Every path returns exactly one acknowledgement
 * instead of throwing, including a missing record or an exception.
 */
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class AssetRadarInterfacesMessageHandler : MessageHandler<PrineMex.Domain.SystemInitialNetworkInterface, AssetRadarInterfaceDto>
{
    private readonly ISystemInitialNetworkInterfaceRepository _initialNetworkInterfaceRepository;

    public AssetRadarInterfacesMessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ISystemInitialNetworkInterfaceRepository initialNetworkInterfaceRepository, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, ILogging logging)
        : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        // Construction fails when no repository is supplied, so HandleUpdate can use it without
        // null checks.
        _initialNetworkInterfaceRepository = initialNetworkInterfaceRepository ?? throw new ArgumentNullException("initialNetworkInterfaceRepository");
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetRadarInterfaceDto assetRadarInterfaceDto, IDbConnection dbConnection)
    {
        try
        {
            using IDbContext ctx = DbContextFactory.Create(dbConnection, 36, "LECServiceAgent.BL.MessageHandling", "HandleAction");
            // Id is used when it is set and non-zero. Otherwise the first record whose CloudId
            // equals the DTO's is taken, so Id null or 0 with CloudId 17 falls back to the CloudId
            // query.
            PrineMex.Domain.SystemInitialNetworkInterface existingInterface = ((assetRadarInterfaceDto.Id.HasValue && assetRadarInterfaceDto.Id != 0) ? _initialNetworkInterfaceRepository.FindById(assetRadarInterfaceDto.Id.Value, ctx) : _initialNetworkInterfaceRepository.FindByAsNoTracking((PrineMex.Domain.SystemInitialNetworkInterface d) => d.CloudId == assetRadarInterfaceDto.CloudId, ctx).FirstOrDefault());
            if (existingInterface == null)
            {
                // When neither key matches, nothing is written and a failure acknowledgement
                // carries the DTO's CloudId and OnPremId text.
                return new List<LecMessageResult>
                {
                    LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.SendAssetRadarInterfaces, assetRadarInterfaceDto.CloudId, assetRadarInterfaceDto.OnPremId?.ToString(), TypeName, "Interface not found in onprem DB. Interface.CloudId was lost in between the onprem and Cloud DB.")
                };
            }
            // The column is a string, so the flag's ToString text is stored rather than the raw
            // value.
            existingInterface.EnabledForAssetRadar = assetRadarInterfaceDto.EnabledForAssetRadar.ToString();
            _initialNetworkInterfaceRepository.UpdateAndSave(existingInterface, ctx);
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.SendAssetRadarInterfaces, assetRadarInterfaceDto) };
        }
        catch (Exception exception)
        {
            // Any exception, whether from the lookup or the save, becomes an unsuccessful
            // acknowledgement that carries the exception.
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.SendAssetRadarInterfaces, assetRadarInterfaceDto, null, success: false, exception) };
        }
    }
}
