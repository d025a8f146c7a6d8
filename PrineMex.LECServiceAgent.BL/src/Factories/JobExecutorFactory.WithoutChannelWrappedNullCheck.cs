/*
 * Turns a cloud configuration into a status or roundtrip job executor by asking one shared
 * configuration factory for a configuration and casting it to the type that executor needs.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.Lec;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// Both Create methods are explicit interface implementations because their parameters match
    /// and only their return types differ, so callers must go through the matching interface.
    /// </summary>
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;

        public JobExecutorFactory(
            IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory)
        {
            // A null dependency fails here at construction instead of on the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory
                                                      ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        }

        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // The created configuration must implement IStatusServiceIntegrationConfiguration, or
            // the cast throws InvalidCastException.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // The same holds for IRoundtripServiceIntegrationConfiguration.
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }
    }
}
