/*
 * Builds status and roundtrip job executors, each given a service integration configuration
 * derived from the passed cloud configuration and a gRPC channel from the channel factory.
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
    private readonly IGrpcChannelFactory _channelFactory;

    public JobExecutorFactory(
        IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
        IGrpcChannelFactory channelFactory)
    {
        // Both dependencies are checked here, so a missing one fails at construction rather than
        // on the first Create call.
        _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ??
                                                  throw new ArgumentNullException(
                                                      nameof(serviceIntegrationConfigurationFactory));

        _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

    /// <summary>
    /// This is an explicit interface implementation, reachable only through an
    /// IStatusJobExecutorFactory reference, which lets both Create methods share one signature.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration lecMainDetail)
    {
        var channel = _channelFactory.GetChannel();

        return new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(lecMainDetail), channel);
    }

    /// <summary>
    /// Mirrors the status path but yields a RoundtripJobExecutor; the channel is requested before
    /// the configuration is built.
    /// </summary>
    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration lecMainDetail)
    {
        var channel = _channelFactory.GetChannel();

        return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(lecMainDetail), channel);
    }
}
