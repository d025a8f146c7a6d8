/*
 * Builds status and roundtrip job executors for a cloud configuration: each explicit Create asks
 * the shared configuration factory for a configuration, casts it to the executor's own
 * configuration type, and pairs it with a channel from the channel factory.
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
            // Rejecting nulls here makes a missing dependency fail at construction instead of on
            // the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// The cast throws InvalidCastException if the configuration factory returns an object that
        /// is not a status configuration.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) => new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());

        /// <summary>
        /// Same as the status path, but this cast requires a roundtrip configuration.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) => new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
    }
}
