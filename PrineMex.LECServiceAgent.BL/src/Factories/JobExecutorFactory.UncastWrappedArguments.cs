/*
 * Builds status and roundtrip job executors for a given cloud configuration. Each Create call
 * derives a service integration configuration from that cloud configuration and pairs it with a
 * channel from the injected channel factory.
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

        public JobExecutorFactory(
            IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, 
            IGrpcChannelFactory channelFactory)
        {
            // A null dependency fails here at construction rather than later inside Create.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Explicit implementation: both interfaces declare Create with the same parameter, so
        /// callers reach this one only through an IStatusJobExecutorFactory reference.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new StatusJobExecutor(
                _serviceIntegrationConfigurationFactory.Create(cloudConfiguration), 
                _channelFactory.GetChannel());
        }
        
        /// <summary>
        /// Same steps as the status Create, reached only through an IRoundTripJobExecutorFactory
        /// reference.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor(
                _serviceIntegrationConfigurationFactory.Create(cloudConfiguration), 
                _channelFactory.GetChannel());
        }
    }
}
