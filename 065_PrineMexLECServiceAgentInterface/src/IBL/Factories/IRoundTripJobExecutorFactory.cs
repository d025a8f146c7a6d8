namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using Service.Domain.Lec;
using Service.Roundtrip;

/// <summary>
/// Builds an executor bound to one cloud configuration per call.
/// </summary>
public interface IRoundTripJobExecutorFactory
{
    IRoundtripJobExecutor Create(CloudConfiguration cloudConfig);
}
