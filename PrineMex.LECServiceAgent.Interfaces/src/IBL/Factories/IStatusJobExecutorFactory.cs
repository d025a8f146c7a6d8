/*
 * Declares creating a status job executor from a given cloud configuration.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using PrineMex.Domain.Lec;
using PrineMex.Status;

public interface IStatusJobExecutorFactory
{
    IStatusJobExecutor Create(CloudConfiguration cloudConfig);
}
