/*
 * Declares creating a roundtrip job executor from a given cloud configuration.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

using PrineMex.Domain.Lec;
using PrineMex.Roundtrip;

public interface IRoundTripJobExecutorFactory
{
    IRoundtripJobExecutor Create(CloudConfiguration cloudConfig);
}
