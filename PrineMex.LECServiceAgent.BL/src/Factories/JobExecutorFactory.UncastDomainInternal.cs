/*
 * Builds status and roundtrip job executors for a cloud configuration. Each Create call turns the
 * configuration into a service integration configuration and pairs it with a channel from the
 * channel factory. Both factories are injected once and reused across calls.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using System;
using DomainInternal = PrineMex.Domain;
using Status = PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// An implementation of the status and roundtrip job executor factories.
    /// </summary>
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        /// <summary>
        /// Create an instance of a job executor factory.
        /// </summary>
        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies fail at construction rather than at the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IStatusJobExecutorFactory
        /// reference, which lets both Create methods share one parameter list despite different
        /// return types.
        /// </summary>
        Status.IStatusJobExecutor IStatusJobExecutorFactory.Create(DomainInternal.Lec.CloudConfiguration cloudConfiguration)
        {
            return new Status.StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(DomainInternal.Lec.CloudConfiguration cloudConfiguration)
        {
            // Same wiring as the status executor; only the executor type differs.
            return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }
    }
}
