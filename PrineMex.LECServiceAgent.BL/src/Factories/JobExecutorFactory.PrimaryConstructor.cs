/*
 * Builds status and roundtrip job executors from an optional cloud configuration. Both factory
 * interfaces are implemented explicitly, so each Create is reachable only through its own
 * interface. Each call gets a configuration from the configuration factory, casts it to the type
 * that executor needs, and pairs it with a channel from the channel factory.
 */
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories;

public class JobExecutorFactory(
    IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
    IGrpcChannelFactory channelFactory)
    : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    private readonly IServiceIntegrationConfigurationFactory _serviceIntegrationConfigurationFactory =
        serviceIntegrationConfigurationFactory ??
        throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));

    private readonly IGrpcChannelFactory _channelFactory = channelFactory ??
                                                           throw new ArgumentNullException(nameof(channelFactory));

    IStatusJobExecutor IStatusJobExecutorFactory.Create(CloudConfiguration? e)
    {
        // The cast throws InvalidCastException here if the returned configuration does not
        // implement the status interface. The roundtrip Create below casts the same way for its
        // own interface. A null e is passed through unchanged.
        return new StatusJobExecutor(
            (IStatusServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e),
            _channelFactory.GetChannel());
    }

    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(CloudConfiguration? e)
    {
        return new RoundtripJobExecutor(
            (IRoundtripServiceIntegrationConfiguration)_serviceIntegrationConfigurationFactory.Create(e),
            _channelFactory.GetChannel());
    }
}
