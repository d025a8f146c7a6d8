/*
 * Builds status and roundtrip job executors from one shared configuration factory. Each Create
 * asks it for a configuration and casts the result to the executor's own interface.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using System;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory)
        {
            // Rejecting null here lets both Create methods use the factory without checking it.
            _serviceIntegrationConfigurationFactory =
                serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        }

        /// <summary>
        /// Explicit implementation: callable only through an IStatusJobExecutorFactory reference.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // The cast throws InvalidCastException if the returned configuration lacks this
            // interface.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }
    }
}
