/*
 * Builds status and roundtrip job executors for a cloud configuration. Each Create method gets a
 * configuration from the configuration factory, casts it to the type its executor needs, and pairs
 * it with a channel from the channel factory.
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
    private readonly IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory channelFactory;

    public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
    {
        // Null dependencies fail here at construction rather than later in Create.
        this.serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        this.channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }

    /// <summary>
    /// This is an explicit implementation, so it is reached only through the status factory
    /// interface.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration c)
    {
        // The cast throws InvalidCastException if the returned configuration lacks the status
        // interface.
        var statusServiceIntegrationConfiguration = ((IStatusServiceIntegrationConfiguration)this.serviceIntegrationConfigurationFactory.Create(c));
        return new StatusJobExecutor(channel: this.channelFactory.GetChannel(), configuration: statusServiceIntegrationConfiguration);
    }


    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration c)
    {
        // The same configuration factory must also return objects that implement the roundtrip
        // interface.
        var roundTripServiceIntegrationConfiguration = (IRoundtripServiceIntegrationConfiguration)this.serviceIntegrationConfigurationFactory.Create(c);
        return new RoundtripJobExecutor(channel: this.channelFactory.GetChannel(), configuration: roundTripServiceIntegrationConfiguration);
    }
}
