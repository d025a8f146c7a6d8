/*
 * Builds status and roundtrip job executors for a cloud configuration by pairing the configuration
 * object produced for it, cast to the interface each executor expects, with a channel requested
 * from the channel factory on every Create call.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Status;
using PrineMex.Roundtrip;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _channelFactory;

        /// <summary>
        /// A null argument throws ArgumentNullException here, so neither Create method can meet a
        /// null field.
        /// </summary>
        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory
                ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));

            _channelFactory = channelFactory
                ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        /// <summary>
        /// Explicit implementation, reachable only through IStatusJobExecutorFactory; the cast
        /// throws InvalidCastException when the configuration built for e lacks the status
        /// interface.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration e)
        {
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());

        }

        /// <summary>
        /// Mirrors the status path; the same shared configuration factory must yield a
        /// roundtrip-compatible object, or the cast fails.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration e)
        {
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _channelFactory.GetChannel());
        }
    }
}
