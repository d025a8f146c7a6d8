/*
 * Builds status and roundtrip job executors, each from integration settings that one shared
 * configuration factory produces for the given cloud configuration.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Status;
using PrineMex.Roundtrip;
using System;

using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// Both interfaces declare Create(CloudConfiguration), so the explicit implementations are
    /// reachable only through the interface type.
    /// </summary>
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory)
        {
            // Rejecting null here lets both Create methods use the factory unchecked.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        }

        /// <summary>
        /// The cast throws InvalidCastException when the returned configuration lacks the status
        /// interface.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) =>
            new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));

        /// <summary>
        /// Same cast rule applies for the roundtrip configuration interface.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration) =>
            new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
    }
}
