/*
 * Builds status and roundtrip job executors from a cloud configuration. Each explicit Create turns
 * the configuration into a service integration configuration, casts it to the interface its
 * executor needs, and pairs it with a channel taken from the injected gRPC channel factory.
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
    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory _grpcChannelFactory;

    /// <summary>
    /// Both dependencies are required, so a null argument throws ArgumentNullException here rather
    /// than failing later inside Create.
    /// </summary>
    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
    {
        _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        _grpcChannelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

    /// <summary>
    /// This is an explicit interface implementation, so callers reach it only through an
    /// IStatusJobExecutorFactory reference.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
    {
        var serviceIntegrationConfiguration = _serviceIntegrationConfigurationFactory.Create(cloudConfiguration);
        // The cast throws InvalidCastException if the returned configuration object does not
        // implement the status interface.
        return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)serviceIntegrationConfiguration, _grpcChannelFactory.GetChannel());
    }

    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
    {
        var serviceIntegrationConfiguration = _serviceIntegrationConfigurationFactory.Create(cloudConfiguration);
        // The same cast rule applies here for the roundtrip interface.
        return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)serviceIntegrationConfiguration, _grpcChannelFactory.GetChannel());
    }
}
