/*
 * Builds status and roundtrip job executors for a cloud configuration, pairing a configuration
 * from one shared factory with a channel from the channel factory. Callers reach both Create
 * methods only through the two factory interfaces, because they are explicit implementations.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Status;
using PrineMex.Roundtrip;
using System;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory) : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    /// <summary>
    /// A null dependency throws ArgumentNullException here at construction, not later at Create.
    /// </summary>
    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
    private readonly IGrpcChannelFactory _drainStatusChannelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));

    /// <summary>
    /// Throws InvalidCastException if the created configuration does not implement
    /// IStatusServiceIntegrationConfiguration.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) =>
        new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _drainStatusChannelFactory.GetChannel(null));

    /// <summary>
    /// The created configuration must implement IRoundtripServiceIntegrationConfiguration, and the
    /// channel comes from the same factory as the status path.
    /// </summary>
    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) =>
        new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _drainStatusChannelFactory.GetChannel(null));
}
