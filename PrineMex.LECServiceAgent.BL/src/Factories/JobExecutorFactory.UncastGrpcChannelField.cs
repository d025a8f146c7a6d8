/*
 * Builds status and roundtrip job executors for a given cloud configuration. Each Create call
 * derives a service integration configuration from that cloud configuration and pairs it with a
 * channel from the gRPC channel factory. Both Create methods share the two injected factories and
 * differ only in which executor they construct.
 */
using System;
using Grpc.Core;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _grpcChannelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
            IGrpcChannelFactory channelFactory)
        {
            // Null dependencies fail here, at construction, rather than later inside a Create
            // call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _grpcChannelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Both interfaces declare Create with the same parameter, so each is implemented
        /// explicitly and can only be called through its own interface type.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            return new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _grpcChannelFactory.GetChannel());
        }

        /// <summary>
        /// Calls the configuration factory again rather than reusing a result from the status path.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _grpcChannelFactory.GetChannel());
        }
    }
}
