/*
 * Builds status and roundtrip job executors from a cloud configuration. Each Create asks the
 * shared configuration factory for an integration configuration, casts it to the interface its
 * executor needs, and pairs it with a channel from the shared gRPC channel factory.
 */
using System;
using Grpc.Net.Client;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;
using PrineMex.LECServiceAgent.Interfaces.IBL;

namespace PrineMex.LECServiceAgent.BL.Factories
{
	public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
	{
		private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory;
		private readonly IGrpcChannelFactory _channelFactory;

		public JobExecutorFactory(IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory, IGrpcChannelFactory channelFactory)
		{
			_serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
			_channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
		}

		/// <summary>
		/// Explicit implementation, so this Create is reachable only through an
		/// IStatusJobExecutorFactory reference.
		/// </summary>
		IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration cloudConfig)
		{
			// The cast throws InvalidCastException when the returned configuration lacks the
			// status interface.
			var config = (IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfig);
			return new StatusJobExecutor(config, _channelFactory.GetChannel(null));
		}

		IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration cloudConfig)
		{
			// Same cast rule as the status path, against the roundtrip interface.
			var config = (IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(cloudConfig);
			return new RoundtripJobExecutor(config, _channelFactory.GetChannel(null));
		}
	}
}
