/*
 * Builds status and roundtrip job executors from a cloud configuration, pairing a service
 * integration configuration from one injected factory with a gRPC channel from the other.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Both dependencies are checked here, so neither Create method meets a null factory.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// This explicit implementation is reachable only through an IStatusJobExecutorFactory
        /// reference; the cast throws InvalidCastException if the built configuration is not a
        /// status configuration.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration configuration)
        {
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(configuration), _channelFactory.GetChannel());
        }

        /// <summary>
        /// Follows the status path, but the configuration must implement the roundtrip interface or
        /// the cast throws.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration configuration)
        {
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(configuration), _channelFactory.GetChannel());
        }
    }
}
