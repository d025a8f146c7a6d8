/*
 * Builds status and roundtrip job executors from a cloud configuration, pairing a service
 * integration configuration from the injected configuration factory with a channel from the
 * channel factory; both factories are shared by every executor made.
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

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null factories are rejected up front so both Create methods can use them without
            // checks.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Reachable only through an IStatusJobExecutorFactory reference; the cast throws
        /// InvalidCastException unless the created configuration implements
        /// IStatusServiceIntegrationConfiguration.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration configuration)
        {
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(configuration), _channelFactory.GetChannel(null));
        }

        /// <summary>
        /// Same pattern, requiring IRoundtripServiceIntegrationConfiguration.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration configuration)
        {
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(configuration), _channelFactory.GetChannel(null));
        }
    }
}
