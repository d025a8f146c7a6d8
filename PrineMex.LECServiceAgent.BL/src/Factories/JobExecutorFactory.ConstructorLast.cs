/*
 * Builds status and roundtrip job executors for a cloud configuration. Each executor gets an
 * integration configuration made by one shared factory and a channel from the channel factory.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    private readonly IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory channelFactory;

    /// <summary>
    /// This explicit implementation is reachable only through the interface. The created
    /// configuration must implement the status configuration interface, or the cast throws
    /// InvalidCastException.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e)
    {
        return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)serviceIntegrationConfigurationFactory.Create(e), channelFactory.GetChannel(null));
    }

    /// <summary>
    /// This follows the same path as the status executor, but the configuration must be a roundtrip
    /// configuration.
    /// </summary>
    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e)
    {
        return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)serviceIntegrationConfigurationFactory.Create(e), channelFactory.GetChannel(null));
    }

    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
    {
        // These null checks let both Create methods use the fields without further checks.
        this.serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        this.channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }
}
