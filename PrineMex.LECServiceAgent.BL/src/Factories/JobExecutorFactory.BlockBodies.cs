/*
 * Creates status and roundtrip job executors, each pairing an integration configuration built for
 * the given cloud configuration with a channel from the channel factory.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Status;
using PrineMex.Domain.Lec;
using PrineMex.Roundtrip;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// Both interfaces declare Create with the same signature, so each is implemented explicitly
    /// and reached only through that interface.
    /// </summary>
    public class JobExecutorFactory :IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies fail here rather than inside a later Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // Throws InvalidCastException unless the created configuration implements the status
            // interface; the roundtrip variant below likewise needs the roundtrip interface.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration), _channelFactory.GetChannel());
        }
    }
}
