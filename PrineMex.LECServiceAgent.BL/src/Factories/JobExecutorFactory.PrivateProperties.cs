/*
 * Builds status and roundtrip job executors for a cloud configuration, pairing a service
 * integration configuration from the injected configuration factory with a channel from the
 * channel factory. Both Create methods are explicit interface implementations, so callers reach
 * each one only through its matching interface.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private IServiceIntegrationConfigurationFactory ServiceIntegrationConfigurationFactory { get; }

        private IGrpcChannelFactory ChannelFactory { get; }

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies are rejected here at construction rather than surfacing later
            // inside Create.
            ServiceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            ChannelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        IStatusJobExecutor IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            // The cast requires the configuration factory to return a status configuration; a
            // non-null result of another kind throws InvalidCastException.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)ServiceIntegrationConfigurationFactory.Create(cloudConfiguration), ChannelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            // Same pattern as the status path, but the cast requires a roundtrip configuration;
            // each call builds a new executor.
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)ServiceIntegrationConfigurationFactory.Create(cloudConfiguration), ChannelFactory.GetChannel());
        }
    }
}
