/*
 * Creates status and roundtrip job executors for a cloud configuration by pairing a service
 * integration configuration built from that cloud configuration with a channel requested from the
 * gRPC channel factory. Both Create methods are explicit interface implementations, so they can
 * only be called through an IStatusJobExecutorFactory or IRoundTripJobExecutorFactory reference.
 */
using System;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Roundtrip;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.BL.Factories;

/// <summary>
/// Implementation of <see cref="IRoundTripJobExecutorFactory"/> and <see cref="IStatusJobExecutorFactory"/>. 
/// </summary>
public class JobExecutorFactory : IStatusJobExecutorFactory, IRoundTripJobExecutorFactory
{
    private readonly IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory;
    private readonly IGrpcChannelFactory channelFactory;

    /// <summary>
    /// Constructor of <see cref="JobExecutorFactory"/>.
    /// </summary>
    /// <param name="serviceIntegrationConfigurationFactory"> The <see
    /// cref="IServiceIntegrationConfigurationFactory"/> to create configurations.
    /// </param>
    /// <param name="channelFactory"> The <see cref="IGrpcChannelFactory"/> to create GRPC
    /// channels.
    /// </param>
    public JobExecutorFactory(
            IServiceIntegrationConfigurationFactory serviceIntegrationConfigurationFactory,
            IGrpcChannelFactory channelFactory
            )
    {
        // Rejecting null here makes a missing dependency fail at construction rather than inside a
        // later Create call.
        this.serviceIntegrationConfigurationFactory = serviceIntegrationConfigurationFactory ?? throw new ArgumentNullException(nameof(serviceIntegrationConfigurationFactory));
        this.channelFactory = channelFactory ?? throw new ArgumentNullException(nameof(channelFactory));
    }


    /// <summary>
    /// Each call asks both factories again, so this class caches no configuration or channel
    /// request.
    /// </summary>
    IStatusJobExecutor IStatusJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration) =>
        new StatusJobExecutor(
            serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            channelFactory.GetChannel()
            );

    /// <summary>
    /// Built the same way as the status path; only the executor type differs.
    /// </summary>
    IRoundtripJobExecutor IRoundTripJobExecutorFactory.Create(PrineMex.Domain.Lec.CloudConfiguration cloudConfiguration) =>
        new RoundtripJobExecutor(
            serviceIntegrationConfigurationFactory.Create(cloudConfiguration),
            channelFactory.GetChannel()
            );
}
