/*
 * Builds status and roundtrip job executors for a cloud configuration by asking the injected
 * factory for an integration configuration and casting it to the interface each executor needs.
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

        /// <summary>
        /// A null factory fails here rather than at the first Create call.
        /// </summary>
        public JobExecutorFactory(
            IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory) {
            _serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ??
                                                      throw new ArgumentNullException(
                                                          nameof(serviceIntegrationConfigurationFactory));
        }

        /// <summary>
        /// Both interfaces declare Create with the same parameter, so each is implemented
        /// explicitly and callers must hold the interface type. The cast throws
        /// InvalidCastException if the created configuration lacks the status interface.
        /// </summary>
        IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new StatusJobExecutor(
                (IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(
                    cloudConfiguration));
        }

        /// <summary>
        /// Same as the status path; the configuration must implement the roundtrip interface.
        /// </summary>
        IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfiguration)
        {
            return new RoundtripJobExecutor(
                (IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(
                    cloudConfiguration));
        }
    }
}
