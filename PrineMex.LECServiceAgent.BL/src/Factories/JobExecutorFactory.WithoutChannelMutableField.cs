/*
 * Builds status and roundtrip job executors from a cloud configuration. It asks one shared
 * integration-configuration factory for a configuration and casts it to the interface each
 * executor needs. Both Create methods are explicit interface implementations, so callers reach
 * them only through those factory interfaces.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory)
        {
            // Rejecting null here means neither Create method must check the factory again.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        }

        private IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;

        IStatusJobExecutor IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            // The cast throws InvalidCastException if the returned configuration lacks the status
            // interface.
            return new StatusJobExecutor(
                (IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration)
        {
            // Same pattern as the status path, but the cast requires the roundtrip configuration
            // interface.
            return new RoundtripJobExecutor(
                (IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }
    }
}
