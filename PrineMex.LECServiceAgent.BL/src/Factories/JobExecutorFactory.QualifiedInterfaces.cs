/*
 * Builds status and roundtrip job executors from a cloud configuration, implementing both factory
 * interfaces explicitly so each Create is reachable only through its interface. Both paths get an
 * integration configuration from the configuration factory, cast it to the type the executor
 * needs, and pair it with a channel from the channel factory.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : PrineMex.LECServiceAgent.Interfaces.IBL.Factories.IStatusJobExecutorFactory, PrineMex.LECServiceAgent.Interfaces.IBL.Factories.IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
        private readonly IGrpcChannelFactory _grpcChannelFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
        {
            // Null dependencies are rejected here, so the Create methods can use both fields
            // without checks.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
            _grpcChannelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
        }

        PrineMex.Status.IStatusJobExecutor PrineMex.LECServiceAgent.Interfaces.IBL.Factories.IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration e)
        {
            // If the configuration factory returns an object that does not implement the status
            // configuration interface, this cast throws InvalidCastException.
            return new StatusJobExecutor((PrineMex.Status.IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _grpcChannelFactory.GetChannel());
        }

        PrineMex.Roundtrip.IRoundtripJobExecutor PrineMex.LECServiceAgent.Interfaces.IBL.Factories.IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration e)
        {
            // The roundtrip path needs the same cast to succeed, this time to the roundtrip
            // configuration interface.
            return new RoundtripJobExecutor((PrineMex.Roundtrip.IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e), _grpcChannelFactory.GetChannel());
        }
    }
}
