/*
 * Builds status and roundtrip job executors for a cloud configuration, pairing a service
 * integration configuration made from it with a channel taken from the channel factory. Both kinds
 * share the two injected factories, and each Create call builds a new executor.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null factories are rejected here so that the Create methods can use both fields
            // without checks.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException("serviceIntegrationConfigurationFactory");
            _channelFactory = channelFactory ?? throw new ArgumentNullException("channelFactory");
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IStatusJobExecutorFactory reference.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e) => new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(e) as IStatusServiceIntegrationConfiguration, _channelFactory.GetChannel());

        /// <summary>
        /// This mirrors the status path, but narrows the configuration to its roundtrip interface.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e) => new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(e) as IRoundtripServiceIntegrationConfiguration, _channelFactory.GetChannel());
    }
}
