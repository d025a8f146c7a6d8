/*
 * Builds status and roundtrip job executors from a cloud configuration. Each Create turns the
 * configuration into a service integration configuration, casts it to the executor's own
 * configuration type, and pairs it with a channel requested with a null argument.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// Both interfaces declare Create with the same signature, so explicit implementation separates
    /// them; callers must hold an interface reference.
    /// </summary>
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        /// <summary>
        /// Null dependencies fail here, not at the first Create.
        /// </summary>
        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }


        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e)
        {
            // The cast throws InvalidCastException if the returned configuration does not
            // implement IStatusServiceIntegrationConfiguration.
            return new StatusJobExecutor(
                (IStatusServiceIntegrationConfiguration) _serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel(null));
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e)
        {
            // Same pattern as the status path, with the roundtrip configuration cast.
            return new RoundtripJobExecutor(
                (IRoundtripServiceIntegrationConfiguration) _serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel(null));
        }
    }
}
