/*
 * Builds status and roundtrip job executors from a cloud configuration: one factory turns it into
 * a service integration configuration, another supplies a gRPC channel, and each Create method
 * pairs the two.
 */
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    public JobExecutorFactory(
        IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
        IGrpcChannelFactory channelFactory)
    {
        // Rejecting null here lets both Create methods use the factories without further checks.
        _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

    /// <summary>
    /// This Create is callable only through an IStatusJobExecutorFactory reference; if the
    /// configuration lacks the status interface, the as cast passes null to the executor instead of
    /// throwing.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration serviceConfiguration)
    {
        return new StatusJobExecutor(
            _serviceIntegrationConfigurationFactory.Create(serviceConfiguration) as IStatusServiceIntegrationConfiguration,
            _channelFactory.GetChannel());
    }

    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration serviceConfiguration)
    {
        // Same path as the status Create, but casting to the roundtrip configuration interface.
        return new RoundtripJobExecutor(
            _serviceIntegrationConfigurationFactory.Create(serviceConfiguration) as IRoundtripServiceIntegrationConfiguration,
            _channelFactory.GetChannel());
    }

    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory _channelFactory;
}
