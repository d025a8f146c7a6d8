/*
 * Builds status and roundtrip job executors for a cloud configuration: each `Create` gets a
 * configuration from the injected configuration factory, casts it to that executor's configuration
 * interface and pairs it with a channel from the channel factory.
 */
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories
{
public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory _channelFactory;

    /// <summary>
    /// Null arguments throw here, so both `Create` methods can use the factories without checks.
    /// </summary>
    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
                              IGrpcChannelFactory channelFactory)
    {
        _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

/// <summary>
/// Explicit implementation, reachable only through an `IStatusJobExecutorFactory` reference; a
/// configuration lacking the status interface throws `InvalidCastException`.
/// </summary>
IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
    => new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            _channelFactory.GetChannel());
/// <summary>
/// Same pattern with the roundtrip configuration interface, which must also match or the cast
/// throws.
/// </summary>
IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
    => new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            _channelFactory.GetChannel());
}
}
