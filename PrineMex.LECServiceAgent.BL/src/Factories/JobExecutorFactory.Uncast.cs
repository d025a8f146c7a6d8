/*
 * Builds status and roundtrip job executors for a cloud configuration by turning that
 * configuration into a service integration configuration and pairing it with a channel from the
 * channel factory. Both executor kinds are made the same way, and each call builds a new executor.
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
            // Null dependencies are rejected here, so a missing factory fails at construction
            // rather than on the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Explicit implementation: callers reach it only through an IStatusJobExecutorFactory
        /// reference, since both interfaces declare Create.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // Mirrors the status path, differing only in the executor type.
            return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }
    }
}
