/*
 * Builds status and round-trip job executors for a cloud configuration. Each Create method turns
 * that configuration into a service integration configuration through the injected factory, casts
 * it to that executor's own configuration type, and pairs it with a channel from the channel
 * factory.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    readonly IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory;
    readonly IGrpcChannelFactory channelFactory;

    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
        IGrpcChannelFactory channelFactory)
    {
        // Null dependencies are rejected here, so both Create methods use the fields without
        // checks.
        this.serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ??
                                                      throw new System.ArgumentNullException(be.tm(1668970750));
        this.channelFactory = channelFactory ?? throw new System.ArgumentNullException(be.tm(1668970741));
    }

    /// <summary>
    /// Explicit implementation: callers reach this Create only through an IStatusJobExecutorFactory
    /// reference, which keeps the two same-signature Create methods apart.
    /// </summary>
    Status.IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration
        cloudConfiguration)
    {
        // This cast throws InvalidCastException if the returned configuration does not implement
        // the status configuration interface; the round-trip path below casts the same way.
        return new Status.StatusJobExecutor((Status.IStatusServiceIntegrationConfiguration)serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            channelFactory.GetChannel());
    }

    Roundtrip.IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
    {
        return new Roundtrip.RoundtripJobExecutor((Roundtrip.IRoundtripServiceIntegrationConfiguration)serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            channelFactory.GetChannel());
    }
}
