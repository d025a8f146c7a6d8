/*
 * Builds status and roundtrip job executors for a cloud configuration. Each Create call turns the
 * given CloudConfiguration into a service integration configuration through the injected factory,
 * then pairs it with a channel from the channel factory.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

#nullable enable
namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <inheritdoc />
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies fail here at construction instead of at the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Both interfaces declare Create with the same signature, so each is implemented
        /// explicitly and is reachable only through that interface type.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e)
        {
            return new StatusJobExecutor(_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e)
        {
            return new RoundtripJobExecutor(_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());
        }
    }
}
