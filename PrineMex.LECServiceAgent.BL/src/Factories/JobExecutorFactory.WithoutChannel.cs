/*
 * Builds status and roundtrip job executors for a cloud configuration, each wrapping an
 * integration configuration from one shared factory, cast to the interface that executor expects.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
    {
        private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;

        public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory)
        {
            // A null factory is rejected here, so the error appears at construction rather than at
            // the first Create call.
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        }

        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // The cast throws InvalidCastException if the factory's object lacks the status
            // configuration interface.
            return new StatusJobExecutor((IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }

        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            // Same shared factory call, cast to the roundtrip configuration interface instead.
            return new RoundtripJobExecutor((IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfiguration));
        }
    }
}
