/*
 * Builds status and roundtrip job executors for a cloud configuration, pairing the integration
 * configuration derived from it with a channel from the channel factory. Both creation paths share
 * the two injected factories, and each call constructs a new executor.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory _channelFactory;

    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
    {
        // Null dependencies fail here at construction rather than later inside Create.
        _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ??
                                                  throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

    /// <summary>
    /// Reachable only through the interface; the cast throws InvalidCastException if the created
    /// configuration lacks the status interface.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e)
        => new StatusJobExecutor(
            (IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e),
            _channelFactory.GetChannel());

    /// <summary>
    /// Same cast rule applies for the roundtrip configuration interface.
    /// </summary>
    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e)
        => new RoundtripJobExecutor(
            (IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e),
            _channelFactory.GetChannel());
}
