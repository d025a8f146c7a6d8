/*
 * Builds status and roundtrip job executors for a cloud configuration, pairing each with an
 * integration configuration from the injected configuration factory and a channel from the channel
 * factory. Both Create methods are explicit interface implementations, so callers reach them only
 * through the matching factory interface.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.Lec;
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
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // The cast requires the configuration factory to return a status configuration for
            // this cloud configuration, otherwise InvalidCastException is thrown; GetChannel is
            // called on every Create.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), this._channelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // Same pattern, but the created configuration must implement the roundtrip
            // configuration interface.
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), this._channelFactory.GetChannel());
        }
    }
}
