/*
 * Declares building a service integration configuration from a given cloud configuration.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using PrineMex.Domain.Lec;

public interface IServiceIntegrationConfigurationFactory
{
    IServiceIntegrationConfiguration Create(CloudConfiguration cloudConfig);
}
