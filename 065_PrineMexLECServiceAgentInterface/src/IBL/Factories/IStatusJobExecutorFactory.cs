namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using Service.Domain.Lec;
using Service.Status;

public interface IStatusJobExecutorFactory
{
    /// <summary>
    /// Builds a status executor for the given cloud configuration.
    /// </summary>
    IStatusJobExecutor Create(CloudConfiguration cloudConfig);
}
