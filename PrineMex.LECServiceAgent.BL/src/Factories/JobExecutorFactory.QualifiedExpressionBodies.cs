/*
 * Builds status and round-trip job executors from a cloud configuration. Each Create asks the
 * shared configuration factory for a configuration, casts it to the type its executor needs, and
 * pairs it with a channel from the channel factory.
 */
using System;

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
            // Null dependencies are rejected here, so a missing one fails at construction rather
            // than on the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// This is reachable only through IStatusJobExecutorFactory. The cast throws
        /// InvalidCastException if the created configuration does not implement
        /// IStatusServiceIntegrationConfiguration.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration e) => new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());

        /// <summary>
        /// Like the status path, this calls GetChannel on every Create. The cast fails if the
        /// configuration is not an IRoundtripServiceIntegrationConfiguration.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration e) => new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());
    }
}
