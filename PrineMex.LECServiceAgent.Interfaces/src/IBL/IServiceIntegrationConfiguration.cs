namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Roundtrip;
using PrineMex.Status;

/// <summary>
/// The installation settings the cloud executors are built with; the job executor factory hands the one object to
/// the status executor and to the round-trip executor.
/// </summary>
public interface IServiceIntegrationConfiguration : IStatusServiceIntegrationConfiguration, IRoundtripServiceIntegrationConfiguration
{
}
