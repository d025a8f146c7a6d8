// Description:
// Factory to get a mocked ISa object in tests.

namespace PrineMex.LECServiceAgent.Interfaces.ISA;

/// <summary>
/// Lets tests supply a mocked S3 agent.
/// </summary>
public interface IS3ServiceAgentFactory
{
    /// <summary>
    /// Each call creates an agent the caller must dispose.
    /// </summary>
    IS3ServiceAgent Create();
}
