/*
 * Builds status and roundtrip job executors from a cloud configuration by turning it into a
 * service integration configuration and pairing that with a gRPC channel from the channel factory.
 */
using System;
using Grpc.Core;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies fail here at construction rather than later inside Create.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Both interfaces declare Create with the same parameter and different return types, which
        /// C# cannot overload, so each is implemented explicitly and callable only through its
        /// interface.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // Each call converts the configuration again and requests a channel anew.
            return new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }
    }
}
